/*
 * Decodes a fixed 98-byte record of calibration values into typed fields and writes them out as a
 * delimited header row and a matching value row. The record opens with a 16-bit status word. Six
 * lever-arm blocks follow, each made of three floats and a 16-bit FOM. After the fourth and fifth
 * blocks comes a float scale factor with its own 16-bit FOM. DecodeData reads at fixed offsets
 * with no count field or branch, so the layout never varies. HeaderString does not depend on
 * decoded data and can be called at any time.
 */
using System;
using System.Text;

namespace POSDec.Items.Groups
{
	class Group14 : ItemData
	{
		/// <summary>
		/// Declared in read order. Each lever-arm block is three 4-byte floats followed by a 2-byte
		/// FOM, 14 bytes in all.
		/// </summary>
		public UInt16 CalibrationStatus;
		public float RefToPriGPSXLA;
		public float RefToPriGPSYLA;
		public float RefToPriGPSZLA;
		public UInt16 RefToPriGPSLAFOM;
		public float RefToPriAUX1XLA;
		public float RefToPriAUX1YLA;
		public float RefToPriAUX1ZLA;
		public UInt16 RefToPriAUX1LAFOM;
		public float RefToPriAUX2XLA;
		public float RefToPriAUX2YLA;
		public float RefToPriAUX2ZLA;
		public UInt16 RefToPriAUX2LAFOM;
		public float RefToDMIXLA;
		public float RefToDMIYLA;
		public float RefToDMIZLA;
		public UInt16 RefToDMILAFOM;
		public float DMIScaleFactor;
		public UInt16 DMIScaleFactorCalibrationFOM;
		public float RefToDMI2XLA;
		public float RefToDMI2YLA;
		public float RefToDMI2ZLA;
		public UInt16 RefToDMI2LAFOM;
		public float DMI2ScaleFactor;
		public UInt16 DMI2ScaleFactorCalibrationFOM;
		public float PriToSecGPSXLA;
		public float PriToSecGPSYLA;
		public float PriToSecGPSZLA;
		public UInt16 PriToSecGPSLAFOM;

		/// <summary>
		/// Fixed value this group reports through the ItemData override; nothing in this class
		/// reads it.
		/// </summary>
		public override int PAD_LENGTH
		{
			get { return 0; }
		}

		/// <summary>
		/// Titles do not depend on decoded values. The row ends with a delimiter after the last
		/// title, matching the trailing delimiter ToString writes, so both rows have 29 columns.
		/// </summary>
		public override string HeaderString()
		{
			StringBuilder builder = new StringBuilder();

			builder.Append("Calibration Status");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Reference to Primary GPS X Lever Arm");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Reference to Primary GPS Y Lever Arm");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Reference to Primary GPS Z Lever Arm");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Reference to Primary GPS LA FOM");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Reference to Primary AUX1 X Lever Arm");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Reference to Primary AUX1 Y Lever Arm");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Reference to Primary AUX1 Z Lever Arm");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Reference to Primary AUX1 LA FOM");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Reference to Primary AUX2 X Lever Arm");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Reference to Primary AUX2 Y Lever Arm");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Reference to Primary AUX2 Z Lever Arm");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Reference to Primary AUX2 LA FOM");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Reference to DMI X Lever Arm");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Reference to DMI Y Lever Arm");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Reference to DMI Z Lever Arm");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Reference to DMI LA FOM");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("DMI Scale Factor");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("DMI Scale Factor Calibration FOM");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Reference to DMI 2 X Lever Arm");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Reference to DMI 2 Y Lever Arm");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Reference to DMI 2 Z Lever Arm");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Reference to DMI 2 LA FOM");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("DMI 2 Scale Factor");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("DMI 2 Scale Factor Calibration FOM");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Primary to Secondary GPS X Lever Arm");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Primary to Secondary GPS Y Lever Arm");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Primary to Secondary GPS Z Lever Arm");
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append("Primary to Secondary GPS LA FOM");
			builder.Append(POSDecoder.DataDelimiter);

			return builder.ToString();
		}

		/// <summary>
		/// Writes the 29 values in the header's order, with floats formatted by the current
		/// culture. Any field added or reordered here must be changed in HeaderString and
		/// DecodeData as well.
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();

			builder.Append(CalibrationStatus);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(RefToPriGPSXLA);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(RefToPriGPSYLA);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(RefToPriGPSZLA);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(RefToPriGPSLAFOM);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(RefToPriAUX1XLA);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(RefToPriAUX1YLA);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(RefToPriAUX1ZLA);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(RefToPriAUX1LAFOM);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(RefToPriAUX2XLA);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(RefToPriAUX2YLA);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(RefToPriAUX2ZLA);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(RefToPriAUX2LAFOM);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(RefToDMIXLA);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(RefToDMIYLA);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(RefToDMIZLA);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(RefToDMILAFOM);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(DMIScaleFactor);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(DMIScaleFactorCalibrationFOM);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(RefToDMI2XLA);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(RefToDMI2YLA);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(RefToDMI2ZLA);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(RefToDMI2LAFOM);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(DMI2ScaleFactor);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(DMI2ScaleFactorCalibrationFOM);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(PriToSecGPSXLA);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(PriToSecGPSYLA);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(PriToSecGPSZLA);
			builder.Append(POSDecoder.DataDelimiter);
			builder.Append(PriToSecGPSLAFOM);
			builder.Append(POSDecoder.DataDelimiter);

			return builder.ToString();
		}

		/// <summary>
		/// Reads every field at a fixed offset with no length check of its own. BitConverter throws
		/// if fewer than 98 bytes are supplied, and bytes past offset 97 are ignored.
		/// </summary>
		public override void DecodeData(byte[] rawGroup14Data)
		{
			int index = 0;

			CalibrationStatus = BitConverter.ToUInt16(rawGroup14Data, index);
			index += 2;
			// The first lever-arm block starts at offset 2, right after the 16-bit status word.
			RefToPriGPSXLA = BitConverter.ToSingle(rawGroup14Data, index);
			index += 4;
			RefToPriGPSYLA = BitConverter.ToSingle(rawGroup14Data, index);
			index += 4;
			RefToPriGPSZLA = BitConverter.ToSingle(rawGroup14Data, index);
			index += 4;
			RefToPriGPSLAFOM = BitConverter.ToUInt16(rawGroup14Data, index);
			index += 2;
			// The second block starts at 16 = 2 + 14.
			RefToPriAUX1XLA = BitConverter.ToSingle(rawGroup14Data, index);
			index += 4;
			RefToPriAUX1YLA = BitConverter.ToSingle(rawGroup14Data, index);
			index += 4;
			RefToPriAUX1ZLA = BitConverter.ToSingle(rawGroup14Data, index);
			index += 4;
			RefToPriAUX1LAFOM = BitConverter.ToUInt16(rawGroup14Data, index);
			index += 2;
			// The third block starts at 30.
			RefToPriAUX2XLA = BitConverter.ToSingle(rawGroup14Data, index);
			index += 4;
			RefToPriAUX2YLA = BitConverter.ToSingle(rawGroup14Data, index);
			index += 4;
			RefToPriAUX2ZLA = BitConverter.ToSingle(rawGroup14Data, index);
			index += 4;
			RefToPriAUX2LAFOM = BitConverter.ToUInt16(rawGroup14Data, index);
			index += 2;
			// The fourth block starts at 44 and ends at 57.
			RefToDMIXLA = BitConverter.ToSingle(rawGroup14Data, index);
			index += 4;
			RefToDMIYLA = BitConverter.ToSingle(rawGroup14Data, index);
			index += 4;
			RefToDMIZLA = BitConverter.ToSingle(rawGroup14Data, index);
			index += 4;
			RefToDMILAFOM = BitConverter.ToUInt16(rawGroup14Data, index);
			index += 2;
			// The scale factor sits at 58 and its FOM at 62, so the next lever-arm block begins at
			// 64.
			DMIScaleFactor = BitConverter.ToSingle(rawGroup14Data, index);
			index += 4;
			DMIScaleFactorCalibrationFOM = BitConverter.ToUInt16(rawGroup14Data, index);
			index += 2;
			// The fifth block spans 64 to 77.
			RefToDMI2XLA = BitConverter.ToSingle(rawGroup14Data, index);
			index += 4;
			RefToDMI2YLA = BitConverter.ToSingle(rawGroup14Data, index);
			index += 4;
			RefToDMI2ZLA = BitConverter.ToSingle(rawGroup14Data, index);
			index += 4;
			RefToDMI2LAFOM = BitConverter.ToUInt16(rawGroup14Data, index);
			index += 2;
			// The second scale factor sits at 78 and its FOM at 82.
			DMI2ScaleFactor = BitConverter.ToSingle(rawGroup14Data, index);
			index += 4;
			DMI2ScaleFactorCalibrationFOM = BitConverter.ToUInt16(rawGroup14Data, index);
			index += 2;
			// The final block spans 84 to 97; its FOM at 96 is the last field of the 98-byte
			// record.
			PriToSecGPSXLA = BitConverter.ToSingle(rawGroup14Data, index);
			index += 4;
			PriToSecGPSYLA = BitConverter.ToSingle(rawGroup14Data, index);
			index += 4;
			PriToSecGPSZLA = BitConverter.ToSingle(rawGroup14Data, index);
			index += 4;
			PriToSecGPSLAFOM = BitConverter.ToUInt16(rawGroup14Data, index);
			index += 2;
		}
	}
}
