/*
 * Decodes four 32-bit counters from a 16-byte block and writes them as four delimited columns, in
 * the same order as the header names.
 */
using System;
using System.Text;

namespace POSDec.Items.Groups
{
    class Group10006 : ItemData
    {
        /// <summary>
        /// UpDownPulseCount and EventCount are signed and can decode as negative values. The other
        /// two counters are unsigned, so the same four bytes read as a different number if a type
        /// here is swapped.
        /// </summary>
        public int UpDownPulseCount;
        public uint RectifiedPulseCount;
        public int EventCount;
        public uint ReservedCount;

        /// <summary>
        /// Returns 2 for this record type. ItemData consumes the value; this class does not.
        /// </summary>
        public override int PAD_LENGTH
        {
            get
            {
                return 2;
            }
        }
        public override string HeaderString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("Up/Down Pulse Count");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Rectified Pulse Count");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Event Count");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Reserved Count");

            return builder.ToString();
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(UpDownPulseCount);
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(RectifiedPulseCount);
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(EventCount);
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(ReservedCount);
            return builder.ToString();
        }

        /// <summary>
        /// Reads offsets 0, 4, 8 and 12, each 4 bytes in host byte order. The input needs at least
        /// 16 bytes. Otherwise BitConverter throws partway through, with the earlier fields already
        /// set.
        /// </summary>
        public override void DecodeData(byte[] rawGroup10006Data)
        {
            int tmpByteCounter = 0;

            UpDownPulseCount = BitConverter.ToInt32(rawGroup10006Data, tmpByteCounter);
            tmpByteCounter += 4;

            RectifiedPulseCount = BitConverter.ToUInt32(rawGroup10006Data, tmpByteCounter);
            tmpByteCounter += 4;

            EventCount = BitConverter.ToInt32(rawGroup10006Data, tmpByteCounter);
            tmpByteCounter += 4;

            ReservedCount = BitConverter.ToUInt32(rawGroup10006Data, tmpByteCounter);
        }
    }
}
