/*
 * Decodes a variable-length receiver status record whose middle section is a run of 20-byte
 * channel entries, sized by a byte count read from the data. The record ends with a count of NMEA
 * messages and a one-byte auxiliary flag. Channel entries are turned into ChannelStatus objects in
 * ChannelStatusList. HeaderString and ToString both iterate that list, so the column count follows
 * the decoded channel count. A header therefore only matches rows when it is built from an
 * instance that has decoded a record with the same number of channels. The fixed fields before and
 * after the channel block keep the same order in all three methods.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace POSDec.Items.Groups
{
    class Group12 : ItemData
    {
        public byte NavigationSolutionStatus;
        public byte NumberOfSVTracked;
        public ushort ChannelStatusByteCount;
        public float HDOP;
        public float VDOP;
        public float DGPSCorrectionLatency;
        public ushort DGPSReferenceID;
        public uint GPSUTCWeekNumber;
        public double GPSUTCTimeOffset;
        public float GPSNavigationMessageLatency;
        public float GeoidalSeparation;
        public ushort NMEAMessagesReceived;
        public byte AUXInUse;

        /// <summary>
        /// Holds the number of channel entries found by DecodeData, computed as
        /// ChannelStatusByteCount / 20.
        /// </summary>
        private int Channels;

        /// <summary>
        /// Only added to by DecodeData, so a fresh instance per record keeps the list to that
        /// record's channels.
        /// </summary>
        public List<ChannelStatus> ChannelStatusList = new List<ChannelStatus>();

        /// <summary>
        /// Returns 1 for this record type. ItemData consumes the value; this class does not read
        /// it.
        /// </summary>
        public override int PAD_LENGTH
        {
            get
            {
                return 1;
            }
        }

        public override string HeaderString()
        {
            StringBuilder builder = new StringBuilder();

            builder.Append("Navigation Solution Status");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Number of SV Tracked");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Channel Status Byte Count");
            builder.Append(POSDecoder.DataDelimiter);

            // Writes one header fragment per decoded channel, each followed by the delimiter,
            // placed between the byte count column and HDOP.
            for (int i = 0; i < ChannelStatusList.Count; i++)
            {
                builder.Append(ChannelStatusList[i].HeaderString());
                builder.Append(POSDecoder.DataDelimiter);
            }
            builder.Append("HDOP");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("VDOP");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("DGPS Correction Latency");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("DGPS Reference ID");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("GPS UTC Week Number");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("GPS UTC Time Offset");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("GPS Navigation Message Latency");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Geoidal Separation");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("NMEA Messages Received");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Aux in Use");

            return builder.ToString();
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(NavigationSolutionStatus);
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(NumberOfSVTracked);
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(ChannelStatusByteCount);
            builder.Append(POSDecoder.DataDelimiter);
            // Iterates the list in the same way as HeaderString, so each channel's values sit
            // under that channel's header fragment.
            for (int i = 0; i < ChannelStatusList.Count; i++)
            {
                builder.Append(ChannelStatusList[i].ToString());
                builder.Append(POSDecoder.DataDelimiter);
            }
            builder.Append(HDOP);
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(VDOP);
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(DGPSCorrectionLatency);
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(DGPSReferenceID);
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(GPSUTCWeekNumber);
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(GPSUTCTimeOffset);
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(GPSNavigationMessageLatency);
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(GeoidalSeparation);
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(NMEAMessagesReceived);
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(AUXInUse);

            return builder.ToString();
        }

        /// <summary>
        /// Layout: status byte at 0, satellite count at 1, channel byte count at 2 to 3, channel
        /// entries from 4, then 37 bytes of fixed fields ending with AUXInUse. For n channels the
        /// input needs 4 + 20n + 37 bytes. With n = 3 that is 101 bytes: HDOP at 64,
        /// NMEAMessagesReceived at 98 and AUXInUse at 100.
        /// </summary>
        public override void DecodeData(byte[] rawGroup12Data)
        {
            int tmpByteCounter = 0;

            NavigationSolutionStatus = rawGroup12Data[tmpByteCounter];
            tmpByteCounter++;

            NumberOfSVTracked = rawGroup12Data[tmpByteCounter];
            tmpByteCounter++;

            ChannelStatusByteCount = BitConverter.ToUInt16(rawGroup12Data, tmpByteCounter);
            tmpByteCounter += 2;

            // Uses integer division: a byte count of 40 gives 2 channels, and a count of 50 also
            // gives 2. Exactly Channels * 20 bytes are stepped over before HDOP.
            Channels = ChannelStatusByteCount / 20;
            for (int i = 0; i < Channels; i++)
            {
                // Each iteration copies its 20 bytes into a new array, and that array is handed to
                // the ChannelStatus constructor.
                byte[] ChannelStatus = new byte[20];
                Array.Copy(rawGroup12Data, tmpByteCounter, ChannelStatus, 0, 20);

                ChannelStatusList.Add(new ChannelStatus(ChannelStatus));

                tmpByteCounter += 20;
            }

            HDOP = BitConverter.ToSingle(rawGroup12Data, tmpByteCounter);
            tmpByteCounter += 4;

            VDOP = BitConverter.ToSingle(rawGroup12Data, tmpByteCounter);
            tmpByteCounter += 4;

            DGPSCorrectionLatency = BitConverter.ToSingle(rawGroup12Data, tmpByteCounter);
            tmpByteCounter += 4;

            DGPSReferenceID = BitConverter.ToUInt16(rawGroup12Data, tmpByteCounter);
            tmpByteCounter += 2;

            GPSUTCWeekNumber = BitConverter.ToUInt32(rawGroup12Data, tmpByteCounter);
            tmpByteCounter += 4;

            GPSUTCTimeOffset = BitConverter.ToDouble(rawGroup12Data, tmpByteCounter);
            tmpByteCounter += 8;

            GPSNavigationMessageLatency = BitConverter.ToSingle(rawGroup12Data, tmpByteCounter);
            tmpByteCounter += 4;

            GeoidalSeparation = BitConverter.ToSingle(rawGroup12Data, tmpByteCounter);
            tmpByteCounter += 4;

            NMEAMessagesReceived = BitConverter.ToUInt16(rawGroup12Data, tmpByteCounter);
            tmpByteCounter += 2;

            // Final single byte of the record; the counter is not advanced after it.
            AUXInUse = rawGroup12Data[tmpByteCounter];
        }
    }



}
