/*
 * Decodes a fixed 21-byte record holding two distance doubles, a 16-bit scale factor and three
 * single-byte codes. It writes them as a delimited header row and a matching value row, both with
 * no trailing delimiter, so the two rows keep the same six columns.
 */
using System;
using System.Text;

namespace POSDec.Items.Groups
{
	class Group15 : ItemData
	{
		public Double SignedDistanceTravelled;
		public Double UnsignedDistanceTravelled;
		public UInt16 DMIScaleFactor;
		public byte DataStatus;
		public byte DMIType;
		public byte DMIDataRate;

		/// <summary>
		/// Fixed value this group reports through the ItemData override; nothing in this class
		/// reads it.
		/// </summary>
		public override int PAD_LENGTH
		{
			get { return 1; }
		}

		public override string HeaderString()
		{
			StringBuilder builder = new StringBuilder();

			builder.Append("Signed Distance Travelled");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Unsigned Distance Travelled");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("DMI Scale Factor");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Data Status");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("DMI Type");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("DMI Data Rate");

			return builder.ToString();
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();

			builder.Append(SignedDistanceTravelled);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(UnsignedDistanceTravelled);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(DMIScaleFactor);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(DataStatus);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(DMIType);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(DMIDataRate);

			return builder.ToString();
		}

		/// <summary>
		/// The doubles sit at offsets 0 and 8, the UInt16 at 16, and the bytes at 18, 19 and 20. A
		/// buffer under 21 bytes makes one of the reads throw.
		/// </summary>
		public override void DecodeData(byte[] rawGroup15Data)
		{
			int index = 0;

			SignedDistanceTravelled = BitConverter.ToDouble(rawGroup15Data, index);
			index += 8;
			UnsignedDistanceTravelled = BitConverter.ToDouble(rawGroup15Data, index);
			index += 8;
			DMIScaleFactor = BitConverter.ToUInt16(rawGroup15Data, index);
			index += 2;
			DataStatus = rawGroup15Data[index];
			index += 1;
			DMIType = rawGroup15Data[index];
			index += 1;
			DMIDataRate = rawGroup15Data[index];
		}
	}
}
