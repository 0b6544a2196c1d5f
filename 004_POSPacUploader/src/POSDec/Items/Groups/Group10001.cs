/*
 * Decodes a record made of a receiver type and a length-prefixed block of raw receiver data, and
 * writes them as three delimited columns. DecodeData sizes RawReceiverData from the count read out
 * of the input. The block length therefore varies from record to record while the header stays
 * fixed.
 */
using POSDec.Common;
using System;
using System.Text;

namespace POSDec.Items.Groups
{
    class Group10001 : ItemData
    {
        private const int RESERVED_LENGTH = 4;

        public ushort GNSSReceiverType;
        public ushort RawReceiverDataByteCount;
        public char[] RawReceiverData;

        public override int PAD_LENGTH
        {
            get
            {
                return 0;
            }
        }

        public override string HeaderString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("GNSS Receiver Type");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Raw Receiver Data Byte Count");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Raw Receiver Data");

            return builder.ToString();
        }
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(GNSSReceiverType);
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(RawReceiverDataByteCount);
            builder.Append(POSDecoder.DataDelimiter);
            // Appends the characters themselves, not the array's type name, through
            // StringBuilder's char[] overload.
            builder.Append(RawReceiverData);

            return builder.ToString();
        }

        /// <summary>
        /// Layout: receiver type at offset 0, 4 skipped bytes at offsets 2 to 5, byte count at 6,
        /// data from 8. With a count of 5, bytes 8 to 12 are copied, one byte per char element, and
        /// a count of 0 gives an empty array. The input must hold 8 plus count bytes, or Array.Copy
        /// throws.
        /// </summary>
        public override void DecodeData(byte[] rawGroup10001Data)
        {
            int tmpByteCounter = 0;

            GNSSReceiverType = BitConverter.ToUInt16(rawGroup10001Data, tmpByteCounter);
            tmpByteCounter += 2;

            tmpByteCounter += 4;

            RawReceiverDataByteCount = BitConverter.ToUInt16(rawGroup10001Data, tmpByteCounter);
            tmpByteCounter += 2;

            RawReceiverData = new char[RawReceiverDataByteCount];
            Array.Copy(rawGroup10001Data, tmpByteCounter, RawReceiverData, 0, RawReceiverDataByteCount);
        }
    }
}
