/*
 * Decodes a 4-byte unsigned PPS count followed by a one-byte time sync status, and prints both as
 * a two-column delimited row that matches its header.
 */
using System;
using System.Text;

namespace POSDec.Items.Groups
{
    class Group7 : ItemData
    {
        public uint PPSCount;
        public byte TimeSyncStatus;

        public override int PAD_LENGTH
        {
            get
            {
                return 1;
            }
        }

        public override string HeaderString()
        {
            StringBuilder resultString = new StringBuilder();

            resultString.Append("PPS Count");
            resultString.Append(POSDecoder.DataDelimiter);
            resultString.Append("Time Sync Status");

            return resultString.ToString();
        }

        public override string ToString()
        {
            StringBuilder resultString = new StringBuilder();

            resultString.Append(this.PPSCount);
            resultString.Append(POSDecoder.DataDelimiter);
            // A byte is appended as its number, 0 to 255, not as a character.
            resultString.Append(this.TimeSyncStatus);

            return resultString.ToString();
        }

        /// <summary>
        /// Needs at least five bytes: 0 to 3 for the count and 4 for the status; shorter input
        /// throws.
        /// </summary>
        public override void DecodeData(byte[] rawGroup7Data)
        {
            int offset = 0;

            // PPS Count
            this.PPSCount = BitConverter.ToUInt32(rawGroup7Data, offset);
            offset += 4;

            // Time Sync Status
            this.TimeSyncStatus = rawGroup7Data[offset];
        }
    }
}
