/*
 * Wraps one group record from the stream. The constructor takes the group ID, the byte count and
 * the bytes that follow them, and splits off a fixed 26-byte time and distance prefix. It then
 * picks a group-specific ItemData decoder by ID and hands it the bytes between that prefix and the
 * pad plus footer. Next it fills the Item fields (Start, Id, ByteCount, Data, Pad, CheckSum) and
 * calls VerifyChecksum, which needs all of them set. For an unknown ID, construction stops after
 * the prefix and the decoder stays null, so HeaderString and ToString emit an error column in
 * place of the group columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace POSDec.Items.Groups
{
    public class Group : Item
    {
        /// <summary>
        /// Assigned to Start so VerifyChecksum includes these four bytes in its sum, even though
        /// the reader consumed them before the constructor was called.
        /// </summary>
        private static readonly Byte[] GROUP_START_BYTES = new Byte[] { 0x24, 0x47, 0x52, 0x50 };

        /// <summary>
        /// Three doubles (3*8=24) plus two single bytes give 26, which matches the layout decoded
        /// by TimeAndDistanceData.
        /// </summary>
        private const int TIME_AND_DISTANCE_BYTE_COUNT = 26;

        private const int CONST_GROUP_BYTE_COUNT = 30;

        private TimeAndDistanceData m_TimeAndDistance;

        /// <summary>
        /// Chosen by MapData from the group ID. It stays null when the ID is not in the switch, and
        /// HeaderString and ToString both test for that.
        /// </summary>
        private ItemData m_GroupData;

        public ItemData GroupData { get { return m_GroupData; } }

        private const string DECODE_ERROR_MSG = "Group data could not be decoded.";

        /// <summary>
        /// allGroupBytes is expected to hold the body after the ID and byte count: 26 bytes of time
        /// and distance, then group data, then PAD_LENGTH pad bytes, then the 4-byte footer of
        /// checksum and end bytes. With fewer than 26 bytes, Array.Copy throws ArgumentException.
        /// </summary>
        public Group(UInt16 groupID, UInt16 groupByteCount, Byte[] allGroupBytes)
        {
            this.Start = GROUP_START_BYTES;
            this.ByteCount = groupByteCount;
            this.Id = groupID;

            //GRP 1-56: Time and Distance Data
            Byte[] timeAndDistance = new Byte[TIME_AND_DISTANCE_BYTE_COUNT];

            Array.Copy(allGroupBytes, timeAndDistance, TIME_AND_DISTANCE_BYTE_COUNT);

            m_TimeAndDistance = new TimeAndDistanceData(timeAndDistance);

            // Unknown IDs return here with Data, Pad and CheckSum unset and VerifyChecksum not
            // run, so Valid keeps its default of false.
            if (!MapData(groupID))
                return;

            //The pad length is HIGHLY dependent on the message ID
            this.Pad = new Byte[m_GroupData.PAD_LENGTH];

            List<Byte> messageByteList = new List<Byte>(allGroupBytes);

            int lenOfPad = m_GroupData.PAD_LENGTH + Item.FOOTER_BYTE_COUNT;

            // Example: 100 input bytes with PAD_LENGTH 2 drop the last 6, leaving 94 bytes in
            // Data, which still begin with the 26-byte prefix.
            messageByteList.RemoveRange(messageByteList.Count - lenOfPad, lenOfPad);

            this.Data = messageByteList.ToArray();

            // Dropping the prefix leaves only the group-specific bytes (68 in the example), so the
            // decoder reads its fields from offset 0.
            messageByteList.RemoveRange(0, TIME_AND_DISTANCE_BYTE_COUNT);

            m_GroupData.DecodeData(messageByteList.ToArray());

            //Get the checksum
            Byte[] checksumBytes = new Byte[sizeof(UInt16)];

            for (int i = 0; i < checksumBytes.Length; i++)
            {
                // The checksum is the first two of the four footer bytes. With 100 input bytes
                // these are indexes 96 and 97, read in host byte order.
                checksumBytes[i] = allGroupBytes[allGroupBytes.Length - Item.FOOTER_BYTE_COUNT + i];

            }

            this.CheckSum = BitConverter.ToUInt16(checksumBytes, 0);

            // Must run last, after Start, Id, ByteCount, Data, Pad and CheckSum are all assigned,
            // because it rebuilds the item's bytes from them.
            VerifyChecksum();
        }

        /// <summary>
        /// Prefix columns come first, followed by either the decoder's columns or a single Error
        /// column when the ID was not mapped.
        /// </summary>
        public override string HeaderString()
        {
            if (m_GroupData != null)
                return m_TimeAndDistance.HeaderString() + POSDecoder.DataDelimiter + m_GroupData.HeaderString();
            else
                return m_TimeAndDistance.HeaderString() + POSDecoder.DataDelimiter + "Error";
        }

        /// <summary>
        /// Puts the literal GRP and the ID in front of the row; for example, ID 2 gives a row
        /// starting with GRP2 and then the delimiter.
        /// </summary>
        public override string ToVerboseString()
        {
            return "GRP" + Id.ToString() + POSDecoder.DataDelimiter + ToString();
        }

        public override string ToString()
        {
            if (m_GroupData != null)
                return m_TimeAndDistance.ToString() + POSDecoder.DataDelimiter + m_GroupData.ToString();
            else
                return m_TimeAndDistance.ToString() + POSDecoder.DataDelimiter + DECODE_ERROR_MSG;
        }

        /// <summary>
        /// This is the part that was included to enable the decoding of various Group ID and variable lengths
        /// </summary>
        /// <param name="groupId"></param>
        private bool MapData(ushort groupId)
        {
            // Returns true and sets m_GroupData for each listed ID. Any other ID returns false and
            // leaves it null, and the constructor takes that as the signal to stop decoding.
            switch (groupId)
            {
                //Group 1: Raw IMU
                case 1:
                    this.m_GroupData = new Group1();
                    return true;
                //Group 2: Velocity
                case 2:
                    this.m_GroupData = new Group2();
                    return true;
                //Group 3: Attitude MA(p, r, h)
                case 3:
                    this.m_GroupData = new Group3();
                    return true;
                //Group 4: Quaternions
                case 4:
                    this.m_GroupData = new Group4();
                    return true;
                //Group 5: sccp,bcp,kcp
                case 5:
                    this.m_GroupData = new Group5();
                    return true;
                //Group 6: Avnav
                case 6:
                    this.m_GroupData = new Group6();
                    return true;
                //GroupA 7: Accumulated Distance
                case 7:
                    this.m_GroupData = new Group7();
                    return true;
                //GroupA 8: Altitude
                case 8:
                    this.m_GroupData = new Group8();
                    return true;
                //GroupA 9: SVNAV
                case 9:
                    this.m_GroupData = new Group9();
                    return true;
                //GroupA 10: Event Pulse Direct Position
                case 10:
                    this.m_GroupData = new Group10();
                    return true;
                //GroupA 11: SVINS
                case 11:
                    this.m_GroupData = new Group11();
                    return true;
                //GroupA 12: Direct Position
                case 12:
                    this.m_GroupData = new Group12();
                    return true;
                //GroupA 13: Backward INS
                case 13:
                    this.m_GroupData = new Group13();
                    return true;
                //GroupA 14: LVBINS
                case 14:
                    this.m_GroupData = new Group14();
                    return true;
                //GroupA 15: Base Station corrections
                case 15:
                    this.m_GroupData = new Group15();
                    return true;
                //GroupA 45: Base station NAV ouput
                case 45:
                    this.m_GroupData = new Group45();
                    return true;
                //Group 99: Raw Navigation Data (aka system month)
                case 99:
                    this.m_GroupData = new Group99();
                    return true;
                //Group 10001: status1
                case 10001:
                    this.m_GroupData = new Group10001();
                    return true;
                //Group 10006: Net Corrections Data
                case 10006:
                    this.m_GroupData = new Group10006();
                    return true;
                //Group 10009: Mode and Heartbeat
                case 10009:
                    this.m_GroupData = new Group10009();
                    return true;
                //Group 10011: Summary Satellite Measurements
                case 10011:
                    this.m_GroupData = new Group10011();
                    return true;
                //Group 10012: Satellite Channel Status
                case 10012:
                    this.m_GroupData = new Group10012();
                    return true;
                //Unknown message ID; do not construct GroupData
                default:
                    return false;
            }
        }

        /// <summary>
        /// Decodes the 26-byte prefix at the start of every group body and renders it as the first
        /// five columns of a group row.
        /// </summary>
        private class TimeAndDistanceData
        {
            public double Time1;
            public double Time2;
            public double DistanceTag;
            public Byte TimeTypes;
            public Byte DistanceType;

            public TimeAndDistanceData(byte[] timeAndDistanceData)
            {
                DecodeTimeAndDistanceFields(timeAndDistanceData);
            }
            public string HeaderString()
            {
                StringBuilder strBuilder = new StringBuilder();

                strBuilder.Append("Time 1");
                strBuilder.Append(POSDecoder.DataDelimiter);
                strBuilder.Append("Time 2");
                strBuilder.Append(POSDecoder.DataDelimiter);
                strBuilder.Append("Distance Tag");
                strBuilder.Append(POSDecoder.DataDelimiter);
                strBuilder.Append("Time Types");
                strBuilder.Append(POSDecoder.DataDelimiter);
                strBuilder.Append("Distance Type");

                return strBuilder.ToString();
            }

            public override string ToString()
            {
                StringBuilder strBuilder = new StringBuilder();
                strBuilder.Append(Time1);
                strBuilder.Append(POSDecoder.DataDelimiter);
                strBuilder.Append(Time2);
                strBuilder.Append(POSDecoder.DataDelimiter);
                strBuilder.Append(DistanceTag);
                strBuilder.Append(POSDecoder.DataDelimiter);
                strBuilder.Append(TimeTypes);
                strBuilder.Append(POSDecoder.DataDelimiter);
                strBuilder.Append(DistanceType);

                return strBuilder.ToString();
            }

            #region Methods

            private void DecodeTimeAndDistanceFields(byte[] timeAndDistanceData)
            {
                // Offsets are Time1 at 0, Time2 at 8, DistanceTag at 16, TimeTypes at 24 and
                // DistanceType at 25, so the buffer must hold at least 26 bytes.
                int processingIterator = 0;

                this.Time1 = BitConverter.ToDouble(timeAndDistanceData, processingIterator);
                processingIterator += sizeof(Double);

                this.Time2 = BitConverter.ToDouble(timeAndDistanceData, processingIterator);
                processingIterator += sizeof(Double);

                this.DistanceTag = BitConverter.ToDouble(timeAndDistanceData, processingIterator);
                processingIterator += sizeof(Double);

                this.TimeTypes = (Byte)(timeAndDistanceData[processingIterator]);
                processingIterator += sizeof(Byte);

                this.DistanceType = (Byte)(timeAndDistanceData[processingIterator]);
            }
            #endregion
        }
    }
}
