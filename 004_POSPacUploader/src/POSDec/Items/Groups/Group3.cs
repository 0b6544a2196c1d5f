/*
 * Decodes one receiver-status record from a raw byte buffer and renders it as a delimited header
 * row and a matching value row. DecodeData walks the buffer with a running offset. It reads a
 * 4-byte lead-in whose 16-bit count sets how many 20-byte channel blocks follow, gives each block
 * to its own ChannelStatus, then reads a fixed 40-byte tail ending in a 16-bit receiver type and a
 * 32-bit status word. HeaderString and ToString add one column per decoded channel, so both should
 * run after DecodeData.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace POSDec.Items.Groups
{
	class Group3 : ItemData
	{
		/// <summary>
		/// Number of whole 20-byte channel blocks found by DecodeData; nothing outside DecodeData
		/// reads it.
		/// </summary>
		private int Channels;

		/// <summary>
		/// Declared in read order. Byte fields take 1 byte, UInt16 takes 2, float and UInt32 take
		/// 4, and Double takes 8, all read with BitConverter in the host's byte order.
		/// </summary>
		public byte NavigationSolutionStatus;
		public byte NumberOfSVTracked;
		public UInt16 ChannelStatusByteCount;
		public List<ChannelStatus> ChannelStatusList = new List<ChannelStatus>();
		public float HDOP;
		public float VDOP;
		public float DGPSCorrectionLatency;
		public UInt16 DGPSReferenceID;
		public UInt32 GPSUTCWeekNumber;
		public Double GPSUTCTimeOffset;
		public float GPSNavigationMessageLatency;
		public float GeoidalSeparation;
		public UInt16 GPSReceiverType;
		public UInt32 GPSStatus;

		/// <summary>
		/// Fixed value this group reports through the ItemData override; nothing in this class
		/// reads it.
		/// </summary>
		public override int PAD_LENGTH
		{
			get { return 2; }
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
			// Adds one title per list entry, so on an instance that has not been decoded these
			// columns are absent and the header is shorter than a decoded row.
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
			// Values follow the header's column order, with floats formatted by the current
			// culture. The loop keeps the per-channel column count in step with HeaderString.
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

		public override void DecodeData(byte[] rawGroup3Data)
		{
			int index = 0;

			NavigationSolutionStatus = rawGroup3Data[index];
			index += 1;
			NumberOfSVTracked = rawGroup3Data[index];
			index += 1;
			ChannelStatusByteCount = BitConverter.ToUInt16(rawGroup3Data, index);
			index += 2;

			// Integer division: a count of 40 gives 2 channels, and the loop advances the offset
			// from 4 to 44, where HDOP begins.
			Channels = ChannelStatusByteCount / 20;

			// Entries are appended to the list without clearing it, so decode each instance only
			// once. If the buffer holds fewer bytes than the declared channel blocks, Array.Copy
			// throws.
			for (int i = 0; i < Channels; i++)
			{
				// Each ChannelStatus receives its own freshly allocated 20-byte copy, not a slice
				// of the input buffer.
				byte[] channelStatusData = new byte[20];

				Array.Copy(rawGroup3Data, index, channelStatusData, 0, 20);

				ChannelStatusList.Add(new ChannelStatus(channelStatusData));

				index += 20;
			}

			HDOP = BitConverter.ToSingle(rawGroup3Data, index);
			index += 4;
			VDOP = BitConverter.ToSingle(rawGroup3Data, index);
			index += 4;
			DGPSCorrectionLatency = BitConverter.ToSingle(rawGroup3Data, index);
			index += 4;
			DGPSReferenceID = BitConverter.ToUInt16(rawGroup3Data, index);
			index += 2;
			GPSUTCWeekNumber = BitConverter.ToUInt32(rawGroup3Data, index);
			index += 4;
			GPSUTCTimeOffset = BitConverter.ToDouble(rawGroup3Data, index);
			index += 8;
			GPSNavigationMessageLatency = BitConverter.ToSingle(rawGroup3Data, index);
			index += 4;
			GeoidalSeparation = BitConverter.ToSingle(rawGroup3Data, index);
			index += 4;
			GPSReceiverType = BitConverter.ToUInt16(rawGroup3Data, index);
			index += 2;
			// GPSStatus sits at offset 40 + 20 × channels, so the buffer must hold at least 44 +
			// 20 × channels bytes. Shorter input makes BitConverter throw.
			GPSStatus = BitConverter.ToUInt32(rawGroup3Data, index);
		}
	}
}
