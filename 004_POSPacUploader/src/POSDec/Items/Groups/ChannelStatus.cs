/*
 * Decodes one fixed 20-byte satellite channel record into two 16-bit fields and four floats, then
 * renders them as a delimited row whose column order matches HeaderString. The constructor decodes
 * straight away, so the object is fully populated once it is built. BitConverter reads every field
 * in host byte order.
 */
using System;
using System.Text;

namespace POSDec.Items.Groups
{
    public class ChannelStatus
    {
        //Note: This "DECODED_SIZE" isn't simply the size as the result of a "sizeof(ChannelStatus)" this is true since the status data size is less than the padded value from this method
        public const int SIZE = 20;

        public ushort SVPRN;
        public ushort ChannelTrackingStatus;
        public float SVAzimuth;
        public float SVElevation;
        public float SVL1SNR;
        public float SVL2SNR;

        /// <summary>
        /// Decoding happens here. If the buffer holds fewer than 20 bytes, BitConverter throws and
        /// no object is created.
        /// </summary>
        public ChannelStatus(byte[] rawChannelStatusData)
        {
            DecodeChannelStatus(rawChannelStatusData);
        }

        /// <summary>
        /// Column names must stay in the same order as the values in ToString so rows line up under
        /// this header.
        /// </summary>
        public string HeaderString()
        {
            StringBuilder headerStrBuilder = new StringBuilder();

            headerStrBuilder.Append("SV PRN");
            headerStrBuilder.Append(POSDecoder.DataDelimiter);
            headerStrBuilder.Append("Channel Tracking Status");
            headerStrBuilder.Append(POSDecoder.DataDelimiter);
            headerStrBuilder.Append("SV Azimuth");
            headerStrBuilder.Append(POSDecoder.DataDelimiter);
            headerStrBuilder.Append("SV Elevation");
            headerStrBuilder.Append(POSDecoder.DataDelimiter);
            headerStrBuilder.Append("SV L1 SNR");
            headerStrBuilder.Append(POSDecoder.DataDelimiter);
            headerStrBuilder.Append("SV L2 SNR");

            return headerStrBuilder.ToString();
        }

        public override string ToString()
        {
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append(SVPRN);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(ChannelTrackingStatus);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(SVAzimuth);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(SVElevation);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(SVL1SNR);
            strBuilder.Append(POSDecoder.DataDelimiter);
            strBuilder.Append(SVL2SNR);

            return strBuilder.ToString();
        }

        private void DecodeChannelStatus(byte[] rawChannelStatusData)
        {
            // Offsets run 0, 2, 4, 8, 12, 16, because each read advances by the size of the type
            // just read.
            int processingIterator = 0;

            SVPRN = BitConverter.ToUInt16(rawChannelStatusData, processingIterator);
            processingIterator += sizeof(ushort);
            ChannelTrackingStatus = BitConverter.ToUInt16(rawChannelStatusData, processingIterator);
            processingIterator += sizeof(ushort);
            SVAzimuth = BitConverter.ToSingle(rawChannelStatusData, processingIterator);
            processingIterator += sizeof(Single);
            SVElevation = BitConverter.ToSingle(rawChannelStatusData, processingIterator);
            processingIterator += sizeof(Single);
            SVL1SNR = BitConverter.ToSingle(rawChannelStatusData, processingIterator);
            processingIterator += sizeof(Single);
            SVL2SNR = BitConverter.ToSingle(rawChannelStatusData, processingIterator);
        }
    }
}
