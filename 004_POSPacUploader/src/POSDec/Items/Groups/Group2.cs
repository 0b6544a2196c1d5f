/*
 * Decodes a record of nine float RMS values, optionally followed by three error-ellipsoid floats,
 * and renders it as a delimited header row and a matching value row. DecodeData infers the layout
 * from the buffer length and records it in OldVersion. HeaderString and ToString read that flag to
 * choose between 9 and 12 columns. Call DecodeData first: until it runs, the flag is false and
 * both methods emit 12 columns.
 */
using System;
using System.Text;

namespace POSDec.Items.Groups
{
	class Group2 : ItemData
	{
		public float NorthPositionRMS;
		public float EastPositionRMS;
		public float DownPositionRMS;
		public float NorthVelocityRMS;
		public float EastVelocityRMS;
		public float DownVelocityRMS;
		public float RollRMS;
		public float PitchRMS;
		public float HeadingRMS;
		public float ErrorEllipsoidSemiMajor;
		public float ErrorEllipsoidSemiMinor;
		public float ErrorEllipsoidOrientation;
		/// <summary>
		/// Set only by DecodeData when the buffer is too short for the three trailing floats.
		/// Nothing in this class clears it once it is set.
		/// </summary>
		private bool OldVersion = false;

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

			builder.Append("North Position RMS");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("East Position RMS");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Down Position RMS");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("North Velocity RMS");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("East Velocity RMS");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Down Velocity RMS");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Roll RMS");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Pitch RMS");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Heading RMS");

			// The leading delimiter sits inside the branch, so the shorter layout ends on the
			// ninth title with no trailing delimiter.
			if (OldVersion==false)
			{
				builder.Append(POSDecoder.DataDelimiter);
				builder.Append("Error Ellipsoid Semi-Major Axis");
				builder.Append(POSDecoder.DataDelimiter);
				builder.Append("Error Ellipsoid Semi-Minor Axis");
				builder.Append(POSDecoder.DataDelimiter);
				builder.Append("Error Ellipsoid Orientation");
			}
			
			return builder.ToString();
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();

			builder.Append(NorthPositionRMS);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(EastPositionRMS);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(DownPositionRMS);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(NorthVelocityRMS);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(EastVelocityRMS);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(DownVelocityRMS);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(RollRMS);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(PitchRMS);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(HeadingRMS);
			// Must test the same flag as HeaderString, so that every value stays under its title.
			if(OldVersion==false)
			{
				builder.Append(POSDecoder.DataDelimiter);
				builder.Append(ErrorEllipsoidSemiMajor);
				builder.Append(POSDecoder.DataDelimiter);
				builder.Append(ErrorEllipsoidSemiMinor);
				builder.Append(POSDecoder.DataDelimiter);
				builder.Append(ErrorEllipsoidOrientation);
			}

			return builder.ToString();
		}

		public override void DecodeData(byte[] rawGroup2Data)
		{
			int index = 0;

			// The first nine floats are read unconditionally, so the buffer must hold at least 36
			// bytes or BitConverter throws.
			NorthPositionRMS = BitConverter.ToSingle(rawGroup2Data, index);
			index += 4;
			EastPositionRMS = BitConverter.ToSingle(rawGroup2Data, index);
			index += 4;
			DownPositionRMS = BitConverter.ToSingle(rawGroup2Data, index);
			index += 4;
			NorthVelocityRMS = BitConverter.ToSingle(rawGroup2Data, index);
			index += 4;
			EastVelocityRMS = BitConverter.ToSingle(rawGroup2Data, index);
			index += 4;
			DownVelocityRMS = BitConverter.ToSingle(rawGroup2Data, index);
			index += 4;
			RollRMS = BitConverter.ToSingle(rawGroup2Data, index);
			index += 4;
			PitchRMS = BitConverter.ToSingle(rawGroup2Data, index);
			index += 4;
			HeadingRMS = BitConverter.ToSingle(rawGroup2Data, index);
			index += 4;

			// The trailing floats need 12 bytes after offset 36, so a 48-byte buffer yields 12
			// values. A 36-byte buffer, or anything from 37 to 47 bytes, takes the else branch,
			// and the three ellipsoid fields keep their earlier values (0 on a fresh instance).
			if (index + 12 <= rawGroup2Data.Length)
			{
				ErrorEllipsoidSemiMajor = BitConverter.ToSingle(rawGroup2Data, index);
				index += 4;
				ErrorEllipsoidSemiMinor = BitConverter.ToSingle(rawGroup2Data, index);
				index += 4;
				ErrorEllipsoidOrientation = BitConverter.ToSingle(rawGroup2Data, index);
			}
			else
			{
				OldVersion = true;
			}
		}
	}
}
