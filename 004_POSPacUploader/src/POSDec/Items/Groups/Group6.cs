/*
 * Decodes a single unsigned 32-bit event pulse number from the start of a raw group and writes it
 * as a one-column header and value.
 */
using System;
using System.Text;

namespace POSDec.Items.Groups
{
    class Group6 : ItemData
    {
        public uint EventPulseNumber;

        public override int PAD_LENGTH
        {
            get
            {
                return 2;
            }
        }

        public override string HeaderString()
        {
            StringBuilder resultString = new StringBuilder();

            resultString.Append("Event Pulse Number");

            return resultString.ToString();
        }

        public override string ToString()
        {
            StringBuilder resultString = new StringBuilder();

            resultString.Append(this.EventPulseNumber);

            return resultString.ToString();
        }
        
        /// <summary>
        /// Only the first 4 bytes are read, in the platform's byte order; a shorter array makes
        /// BitConverter throw, and any bytes beyond them are ignored.
        /// </summary>
        public override void DecodeData(byte[] rawGroup6Data)
        {
            int offset = 0;

            // Event Pulse Number
            this.EventPulseNumber = BitConverter.ToUInt32(rawGroup6Data, offset);
        }
    }
}
