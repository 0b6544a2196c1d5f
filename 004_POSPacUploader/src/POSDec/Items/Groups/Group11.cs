/*
 * Decodes a variable-length receiver status record: a few fixed fields, then a run of 20-byte
 * channel entries, then more fixed fields. The number of channel entries comes from a byte count
 * read out of the data. Each entry becomes a ChannelStatus kept in ChannelStatusList, and both
 * HeaderString and ToString walk that list. As a result, the number of header columns depends on
 * the decoded record. A header built from an instance that has not decoded any data has no channel
 * columns and does not line up with a row from a record that has channels.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace POSDec.Items.Groups
{
    class Group11 : ItemData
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
        public ushort GPSReceiverType;
        public uint GPSStatus;


        /// <summary>
        /// Filled by DecodeData, which only ever adds entries. Using one instance per decoded
        /// record keeps the list matched to that record's channel count.
        /// </summary>
        public List<ChannelStatus> ChannelStatusList = new List<ChannelStatus>();

        /// <summary>
        /// The channel count derived in DecodeData as ChannelStatusByteCount / 20.
        /// </summary>
        private int Channels;

        /// <summary>
        /// Returns 2 for this record type. It is read by ItemData, not by this class.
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

            builder.Append("Navigation Solution Status");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Number of SV Tracked");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("Channel Status Byte Count");
            builder.Append(POSDecoder.DataDelimiter);
            // Emits one header fragment per decoded channel, each followed by the delimiter, so
            // the fixed columns after the loop still start after a separator.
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
            builder.Append("GPS Receiver Type");
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append("GPS Status");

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
            // Uses the same per-channel loop as HeaderString, so the header and the row of one
            // instance carry the same number of channel columns.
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
            builder.Append(GPSReceiverType);
            builder.Append(POSDecoder.DataDelimiter);
            builder.Append(GPSStatus);

            return builder.ToString();
        }

        /// <summary>
        /// Layout: status byte at offset 0, satellite count at 1, channel byte count at 2 to 3,
        /// channel entries from 4, then 40 bytes of fixed fields. A record with n channels
        /// therefore needs 4 + 20n + 40 bytes. For n = 3 that is 104 bytes, with HDOP at offset 64
        /// and GPSStatus at 100.
        /// </summary>
        public override void DecodeData(byte[] rawGroup11Data)
        {
            int tmpByteCounter = 0;

            NavigationSolutionStatus = rawGroup11Data[tmpByteCounter];
            tmpByteCounter++;

            NumberOfSVTracked = rawGroup11Data[tmpByteCounter];
            tmpByteCounter++;

            ChannelStatusByteCount = BitConverter.ToUInt16(rawGroup11Data, tmpByteCounter);
            tmpByteCounter += 2;

            // Uses integer division: a byte count of 60 gives 3 channels, and a count of 45 gives
            // 2. Only Channels * 20 bytes are stepped over before HDOP is read.
            Channels = ChannelStatusByteCount / 20;
            for (int i = 0; i < Channels; i++)
            {
                // Allocates a fresh 20-byte buffer for each channel, so every ChannelStatus
                // receives its own array.
                byte[] ChannelStatus = new byte[20];
                Array.Copy(rawGroup11Data, tmpByteCounter, ChannelStatus, 0, 20);

                ChannelStatusList.Add(new ChannelStatus(ChannelStatus));

                tmpByteCounter += 20;
            }

            HDOP = BitConverter.ToSingle(rawGroup11Data, tmpByteCounter);
            tmpByteCounter += 4;

            VDOP = BitConverter.ToSingle(rawGroup11Data, tmpByteCounter);
            tmpByteCounter += 4;

            DGPSCorrectionLatency = BitConverter.ToSingle(rawGroup11Data, tmpByteCounter);
            tmpByteCounter += 4;

            DGPSReferenceID = BitConverter.ToUInt16(rawGroup11Data, tmpByteCounter);
            tmpByteCounter += 2;

            // This field takes four bytes, while the reference ID before it takes two. Each
            // increment must follow its field's width for the later offsets to hold.
            GPSUTCWeekNumber = BitConverter.ToUInt32(rawGroup11Data, tmpByteCounter);
            tmpByteCounter += 4;

            GPSUTCTimeOffset = BitConverter.ToDouble(rawGroup11Data, tmpByteCounter);
            tmpByteCounter += 8;

            GPSNavigationMessageLatency = BitConverter.ToSingle(rawGroup11Data, tmpByteCounter);
            tmpByteCounter += 4;

            GeoidalSeparation = BitConverter.ToSingle(rawGroup11Data, tmpByteCounter);
            tmpByteCounter += 4;

            GPSReceiverType = BitConverter.ToUInt16(rawGroup11Data, tmpByteCounter);
            tmpByteCounter += 2;

            // Last field; the counter is not advanced.
            GPSStatus = BitConverter.ToUInt32(rawGroup11Data, tmpByteCounter);
        }

    }



}
