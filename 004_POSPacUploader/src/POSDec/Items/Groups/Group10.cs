/*
 * Holds a set of status words as raw byte arrays and renders them for delimited output without
 * interpreting individual bits. DecodeData copies consecutive slices of the input into ten
 * fixed-size arrays that are allocated with the instance. HeaderString and ToString then pass each
 * array, in the same order, to Helper methods that produce the header text and the value text.
 * Every array has a fixed length, so the header columns do not depend on the decoded contents. The
 * field order must match across all three methods so that each value lands under its own heading.
 */
using POSDec.Common;
using System;
using System.Text;

namespace POSDec.Items.Groups
{
    class Group10 : ItemData
    {
        /// <summary>
        /// Widths of the two kinds of status field, 4 and 2 bytes. They both size the arrays and
        /// advance the read offset, so changing one here changes both together.
        /// </summary>
        private const int LONG_STATUS_LENGTH = 4;
        private const int SHORT_STATUS_LENGTH = 2;

        /// <summary>
        /// Each array is created once per instance and overwritten in place by every DecodeData
        /// call. A caller holding a reference to one of these arrays sees the new bytes after a
        /// later decode.
        /// </summary>
        public byte[] GeneralStatusA = new byte[LONG_STATUS_LENGTH];
        public byte[] GeneralStatusB = new byte[LONG_STATUS_LENGTH];
        public byte[] GeneralStatusC = new byte[LONG_STATUS_LENGTH];
        public byte[] FDIRLevel1Status = new byte[LONG_STATUS_LENGTH];
        public byte[] FDIRLevel1IMUFailures = new byte[SHORT_STATUS_LENGTH];
        public byte[] FDIRLevel2Status = new byte[SHORT_STATUS_LENGTH];
        public byte[] FDIRLevel3Status = new byte[SHORT_STATUS_LENGTH];
        public byte[] FDIRLevel4Status = new byte[SHORT_STATUS_LENGTH];
        public byte[] FDIRLevel5Status = new byte[SHORT_STATUS_LENGTH];
        public byte[] ExtendedStatus = new byte[LONG_STATUS_LENGTH];

        /// <summary>
        /// Returns 0 for this record type. The value is consumed by ItemData and is not used in
        /// this class.
        /// </summary>
        public override int PAD_LENGTH
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Builds each array's header through Helper.BuildStringByteArrayHeader, passing the array
        /// itself along with its label. The pieces are joined with the delimiter, and none trails
        /// the last one.
        /// </summary>
        public override string HeaderString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(Helper.BuildStringByteArrayHeader("General Status A", GeneralStatusA));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Helper.BuildStringByteArrayHeader("General Status B", GeneralStatusB));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Helper.BuildStringByteArrayHeader("General Status C", GeneralStatusC));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Helper.BuildStringByteArrayHeader("FDIR Level 1 Status", FDIRLevel1Status));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Helper.BuildStringByteArrayHeader("FDIR Level 1 IMU Failures", FDIRLevel1IMUFailures));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Helper.BuildStringByteArrayHeader("FDIR Level 2 Status", FDIRLevel2Status));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Helper.BuildStringByteArrayHeader("FDIR Level 3 Status", FDIRLevel3Status));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Helper.BuildStringByteArrayHeader("FDIR Level 4 Status", FDIRLevel4Status));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Helper.BuildStringByteArrayHeader("FDIR Level 5 Status", FDIRLevel5Status));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Helper.BuildStringByteArrayHeader("Extended Status", ExtendedStatus));

            return builder.ToString();
        }
        /// <summary>
        /// Takes values from Helper.BuildStringByteArray, in the same array order as HeaderString,
        /// so the columns line up with the header.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(Helper.BuildStringByteArray(GeneralStatusA));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Helper.BuildStringByteArray(GeneralStatusB));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Helper.BuildStringByteArray(GeneralStatusC));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Helper.BuildStringByteArray(FDIRLevel1Status));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Helper.BuildStringByteArray(FDIRLevel1IMUFailures));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Helper.BuildStringByteArray(FDIRLevel2Status));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Helper.BuildStringByteArray(FDIRLevel3Status));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Helper.BuildStringByteArray(FDIRLevel4Status));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Helper.BuildStringByteArray(FDIRLevel5Status));
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(Helper.BuildStringByteArray(ExtendedStatus));

            return builder.ToString();
        }

        /// <summary>
        /// Copies 30 bytes in total: four 4-byte fields, five 2-byte fields, then one 4-byte field.
        /// The input must hold at least 30 bytes. Otherwise Array.Copy throws ArgumentException,
        /// after the earlier arrays have already been overwritten.
        /// </summary>
        public override void DecodeData(byte[] rawGroup10Data)
        {
            int tmpByteCounter = 0;

            // Offsets: GeneralStatusA at 0, GeneralStatusB at 4, GeneralStatusC at 8 and
            // FDIRLevel1Status at 12.
            Array.Copy(rawGroup10Data, tmpByteCounter, GeneralStatusA, 0, LONG_STATUS_LENGTH);
            tmpByteCounter += LONG_STATUS_LENGTH;

            Array.Copy(rawGroup10Data, tmpByteCounter, GeneralStatusB, 0, LONG_STATUS_LENGTH);
            tmpByteCounter += LONG_STATUS_LENGTH;

            Array.Copy(rawGroup10Data, tmpByteCounter, GeneralStatusC, 0, LONG_STATUS_LENGTH);
            tmpByteCounter += LONG_STATUS_LENGTH;

            Array.Copy(rawGroup10Data, tmpByteCounter, FDIRLevel1Status, 0, LONG_STATUS_LENGTH);
            tmpByteCounter += LONG_STATUS_LENGTH;

            // The 2-byte fields start at offset 16: the IMU failures at 16, then levels 2 to 5 at
            // 18, 20, 22 and 24.
            Array.Copy(rawGroup10Data, tmpByteCounter, FDIRLevel1IMUFailures, 0, SHORT_STATUS_LENGTH);
            tmpByteCounter += SHORT_STATUS_LENGTH;

            Array.Copy(rawGroup10Data, tmpByteCounter, FDIRLevel2Status, 0, SHORT_STATUS_LENGTH);
            tmpByteCounter += SHORT_STATUS_LENGTH;

            Array.Copy(rawGroup10Data, tmpByteCounter, FDIRLevel3Status, 0, SHORT_STATUS_LENGTH);
            tmpByteCounter += SHORT_STATUS_LENGTH;

            Array.Copy(rawGroup10Data, tmpByteCounter, FDIRLevel4Status, 0, SHORT_STATUS_LENGTH);
            tmpByteCounter += SHORT_STATUS_LENGTH;

            Array.Copy(rawGroup10Data, tmpByteCounter, FDIRLevel5Status, 0, SHORT_STATUS_LENGTH);
            tmpByteCounter += SHORT_STATUS_LENGTH;

            // ExtendedStatus takes offsets 26 to 29. No counter update follows because it is the
            // last field.
            Array.Copy(rawGroup10Data, tmpByteCounter, ExtendedStatus, 0, LONG_STATUS_LENGTH);
        }
    }
}
