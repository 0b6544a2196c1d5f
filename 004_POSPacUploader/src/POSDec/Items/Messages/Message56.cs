using System;
using System.Text;

namespace POSDec.Items.Messages
{
    /// <summary>
    /// The body is 7 bytes: hour, minute, second, month and day as single bytes at offsets 0 to 4,
    /// then Year as a 16-bit value at 5 and 6.
    /// </summary>
    internal class Message56 : ItemData
    {
        public Byte TimeOfDayHours; //"Hour of POS secondary on which the estimated initial position is collected."
        public Byte TimeOfDayMinutes; //Minute of POS secondary on which the estimated initial position is collected."
        public Byte TimeOfDaySeconds; //"Second of POS secondary on which the estimated initial position is collected."
        public Byte Month;  //"Month of POS secondary on which the estimated initial position is collected."
        public Byte Day; //"Day of POS secondary on which the estimated initial position is collected."
        public UInt16 Year; //"Year of POS secondary on which the estimated initial position is collected."

        /// <summary>
        /// Two pad bytes follow the body before the checksum.
        /// </summary>
        public override int PAD_LENGTH
        {
            get
            {
                return sizeof(Int16);
            }
        }

        /// <summary>
        /// itemDataBytes needs at least 7 bytes, or the byte index or ToUInt16 throws. Values are
        /// kept as read, with no range check on hour, month or day.
        /// </summary>
        public override void DecodeData(byte[] itemDataBytes)
        {
            int processingIterator = 0;

            TimeOfDayHours = itemDataBytes[processingIterator];
            processingIterator += sizeof(byte);
            TimeOfDayMinutes = itemDataBytes[processingIterator];
            processingIterator += sizeof(byte);
            TimeOfDaySeconds = itemDataBytes[processingIterator];
            processingIterator += sizeof(byte);
            Month = itemDataBytes[processingIterator];
            processingIterator += sizeof(byte);
            Day = itemDataBytes[processingIterator];
            processingIterator += sizeof(byte);
            Year = BitConverter.ToUInt16(itemDataBytes, processingIterator);
        }

        public override string HeaderString()
        {
            StringBuilder strBuilder = new StringBuilder();

            
            return strBuilder.ToString();
        }

        public override string ToString()
        {
            StringBuilder strBuilder = new StringBuilder();

            // Hour, minute and second print as plain numbers without zero padding, so 7 prints
            // rather than 07.
            strBuilder.Append(TimeOfDayHours);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(TimeOfDayMinutes);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(TimeOfDaySeconds);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(Month);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(Day);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(Year);

            return strBuilder.ToString();
        }
    }
}
