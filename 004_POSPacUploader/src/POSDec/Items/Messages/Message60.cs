/*
 * Decodes a body holding two 16-bit control words, a latitude, longitude and altitude as doubles,
 * six floats for lever arms and north, east and down standard deviations, and a 40-character name,
 * then renders them as a delimited row. The fields are private, so ToString is the only way their
 * values leave the object. DecodeData needs at least 92 bytes: the fixed fields take 52 and the
 * name takes 40.
 */
using System;
using System.Text;

namespace POSDec.Items.Messages
{
    internal class Message60 : ItemData
    {
        /// <summary>
        /// The name takes one char per input byte, so this is both the char count and the number of
        /// bytes consumed at the end of the body.
        /// </summary>
        private const int NAME_LENGTH = 40;

        private UInt16 PositionFixControl;  //"Determines if the user has control of the position fix message parameters."
        private UInt16 PositionFormat;      //"Determines what values of position are output in the position data."
        private Double Latitude;            //"The latitude of the reference location."
        private Double Longitude;           //"The longitude of the reference location."
        private Double Altitude;            //"The altitude of the reference location."

        //"The reference location to IMU lever arms in the horizontal plane."
        private float XLeverArm;
        private float YLeverArm;
        private float ZLeverArm;

        //"While not specified in the ICD, these three attributes are assumedly the North, East, and Down STDs of the location of the reference point."
        private float NorthSTD;
        private float EastSTD;
        private float DownSTD;

        /// <summary>
        /// Filled by Array.Copy, which widens each byte to the char with the same code. Every
        /// position takes whatever the input held, including any zero bytes.
        /// </summary>
        private Char[] Name = new Char[NAME_LENGTH];

        /// <summary>
        /// Pad length of 2 bytes, used by a wrapper to size Pad and trim the body before
        /// DecodeData.
        /// </summary>
        public override int PAD_LENGTH
        {
            get
            {
                return sizeof(Int16);
            }
        }

        /// <summary>
        /// Labels and values both end with a delimiter, which keeps the 12 header columns aligned
        /// with ToString's 12 values.
        /// </summary>
        public override string HeaderString()
        {
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.Append("Position Fix Control");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("Position Format");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("Latitude");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("Longitude");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("Altitude");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("X Lever Arm");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("Y Lever Arm");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("Z Lever Arm");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("North STD");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("East STD");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("Down STD");
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append("Name");
            strBuilder.Append(POSDecoder.DataDelimiter);

            return strBuilder.ToString();
        }

        public override string ToString()
        {
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.Append(PositionFixControl);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(PositionFormat);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(Latitude);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(Longitude);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(Altitude);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(XLeverArm);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(YLeverArm);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(ZLeverArm);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(NorthSTD);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(EastSTD);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(DownSTD);
            strBuilder.Append(POSDecoder.DataDelimiter);
            // Appends the char array as it is, so any zero chars in the name are written into the
            // row.
            strBuilder.Append(Name);
            strBuilder.Append(POSDecoder.DataDelimiter);

            return strBuilder.ToString();
        }

        public override void DecodeData(byte[] rawMessage60Data)
        {
            // Offsets are 0 and 2 for the control words, 4, 12 and 20 for the doubles, then floats
            // at 28, 32, 36, 40, 44 and 48.
            int processingIterator = 0;

            PositionFixControl = BitConverter.ToUInt16(rawMessage60Data, processingIterator);
            processingIterator += sizeof(UInt16);

            PositionFormat = BitConverter.ToUInt16(rawMessage60Data, processingIterator);
            processingIterator += sizeof(UInt16);

            Latitude = BitConverter.ToDouble(rawMessage60Data, processingIterator);
            processingIterator += sizeof(Double);

            Longitude = BitConverter.ToDouble(rawMessage60Data, processingIterator);
            processingIterator += sizeof(Double);

            Altitude = BitConverter.ToDouble(rawMessage60Data, processingIterator);
            processingIterator += sizeof(Double);

            // After the three doubles the offset is 28 (4 + 3*8).
            XLeverArm = BitConverter.ToSingle(rawMessage60Data, processingIterator);
            processingIterator += sizeof(float);

            YLeverArm = BitConverter.ToSingle(rawMessage60Data, processingIterator);
            processingIterator += sizeof(float);

            ZLeverArm = BitConverter.ToSingle(rawMessage60Data, processingIterator);
            processingIterator += sizeof(float);

            // The three standard deviations follow the lever arms at offsets 40, 44 and 48.
            NorthSTD = BitConverter.ToSingle(rawMessage60Data, processingIterator);
            processingIterator += sizeof(float);

            EastSTD = BitConverter.ToSingle(rawMessage60Data, processingIterator);
            processingIterator += sizeof(float);

            DownSTD = BitConverter.ToSingle(rawMessage60Data, processingIterator);
            processingIterator += sizeof(float);

            // The offset is 52 here (28 + 6*4). Copying 40 elements from it throws
            // ArgumentException if the body has fewer than 92 bytes.
            Array.Copy(rawMessage60Data, processingIterator, Name, 0, NAME_LENGTH);
        }
    }
}
