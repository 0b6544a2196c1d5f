/*
 * Decodes a length-prefixed block of raw receiver data and writes its byte count and contents as
 * two delimited columns. The array is sized per record from the decoded count.
 */
using POSDec.Common;
using System;
using System.Text;

namespace POSDec.Items.Groups
{
    class Group10012 : ItemData
    {
        private const int RESERVED_LENGTH = 6;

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
            builder.Append("Raw Receiver Data Byte Count");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Raw Receiver Data");

            return builder.ToString();
        }
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(RawReceiverDataByteCount);
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(RawReceiverData);

            return builder.ToString();
        }
        /// <summary>
        /// Steps over 6 leading bytes, reads the count from offsets 6 and 7, then copies that many
        /// bytes from offset 8 into a new char array. With a count of 4, bytes 8 to 11 are copied.
        /// The input must hold 8 plus the count bytes, or Array.Copy throws.
        /// </summary>
        public override void DecodeData(byte[] rawGroup10012Data)
        {
            int tmpByteCounter = 0;

            tmpByteCounter += 6;

            RawReceiverDataByteCount = BitConverter.ToUInt16(rawGroup10012Data, tmpByteCounter);
            tmpByteCounter += 2;

            RawReceiverData = new char[RawReceiverDataByteCount];
            Array.Copy(rawGroup10012Data, tmpByteCounter, RawReceiverData, 0, RawReceiverDataByteCount);
        }
    }
}
