/*
 * Decodes one fixed 48-byte block of six doubles, read back to back with BitConverter in the
 * host's byte order, and renders it as a delimited row. HeaderString and ToString list the same
 * six fields in the same order, joined by POSDecoder.DataDelimiter, so each header column lines up
 * with its value. The four reserved slots are decoded and printed just like the two scale factors.
 */
using System;
using System.Text;

namespace POSDec.Items.Groups
{
    class Group45 : ItemData
    {
        public double DMI1EstimatedScaleFactor;
        public double Reserved1;
        public double Reserved2;
        public double DMI2EstimatedScaleFactor;
        public double Reserved3;
        public double Reserved4;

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

            resultString.Append("DMI 1 Estimated Scale Factor");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Reserved 1");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Reserved 2");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("DMI 2 Estimated Scale Factor");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Reserved 3");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Reserved 4");

            return resultString.ToString();
        }
        /// <summary>
        /// Each double goes through StringBuilder.Append, which formats with the current culture,
        /// unlike the invariant formatting Group99 uses for its floats.
        /// </summary>
        public override string ToString()
        {
            StringBuilder resultString = new StringBuilder();

            resultString.Append(this.DMI1EstimatedScaleFactor);
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.Reserved1);
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.Reserved2);
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.DMI2EstimatedScaleFactor);
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.Reserved3);
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append(this.Reserved4);

            return resultString.ToString();
        }

        /// <summary>
        /// Reads at offsets 0, 8, 16, 24, 32 and 40; input shorter than 48 bytes makes BitConverter
        /// throw, and bytes past index 47 are ignored.
        /// </summary>
        public override void DecodeData(byte[] rawGroup45Data)
        {
            int offset = 0;

            this.DMI1EstimatedScaleFactor = BitConverter.ToDouble(rawGroup45Data, offset);
            offset += 8;

            this.Reserved1 = BitConverter.ToDouble(rawGroup45Data, offset);
            offset += 8;

            this.Reserved2 = BitConverter.ToDouble(rawGroup45Data, offset);
            offset += 8;

            this.DMI2EstimatedScaleFactor = BitConverter.ToDouble(rawGroup45Data, offset);
            offset += 8;

            this.Reserved3 = BitConverter.ToDouble(rawGroup45Data, offset);
            offset += 8;

            this.Reserved4 = BitConverter.ToDouble(rawGroup45Data, offset);
            // Leaves offset at 48, the number of bytes this group consumes.
            offset += 8;
        }
    }
}
