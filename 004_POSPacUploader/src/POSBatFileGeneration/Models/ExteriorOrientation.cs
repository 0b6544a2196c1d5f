/*
 * Holds export settings read from JSON by Newtonsoft.Json, with each attribute naming the JSON key
 * behind its field. ExteriorOrientation covers lever arm, offsets, output format, units, height
 * and datum options. Its RotationSequence field nests a RotationObject, which in turn holds three
 * RotationInnerObject axis and angle pairs. Some numeric fields start with -1 or -10000, and those
 * values stay when the JSON omits their keys.
 */
using Newtonsoft.Json;

namespace POSPacUploader.POSBatFileGeneration.Models
{
	public class ExteriorOrientation
	{
		[JsonProperty("photoIdFile")]
		public string PhotoIDFile;

		[JsonProperty("photoIdFormat")]
		public string PhotoIDFormat;

		[JsonProperty("leverX")]
		public double LeverX;

		[JsonProperty("leverY")]
		public double LeverY;

		[JsonProperty("leverZ")]
		public double LeverZ;

		[JsonProperty("tx")]
		public double Tx;

		[JsonProperty("ty")]
		public double Ty;

		[JsonProperty("tz")]
		public double Tz;

		[JsonProperty("outputFormat")]
		public string OutputFormat;

		/// <summary>
		/// Filled from the "outputRate" key even though the field is named EventNum. Changing the
		/// attribute, not the field name, changes what JSON is accepted.
		/// </summary>
		[JsonProperty("outputRate")]
		public string EventNum;

		/// <summary>
		/// Newtonsoft.Json only sets members whose keys appear, so a missing key leaves -1 here.
		/// </summary>
		[JsonProperty("eventTimeShift")]
		public double EventTimeShift = -1;

		[JsonProperty("outputRateInterval")]
		public double OutputRateInterval = -10000;

		[JsonProperty("projVersion")]
		public string InphoProjectVersion;

		[JsonProperty("useNominalInphoRmsValues")]
		public string UseNominalInphoRmsValues;

		[JsonProperty("shapefileType")]
		public string ShapefileType;

		/// <summary>
		/// The single-letter keys K, O and P fill the kappa, omega and phi fields in that pairing.
		/// </summary>
		[JsonProperty("K")]
		public double NominalInphoRmsKappa = -1;

		[JsonProperty("O")]
		public double NominalInphoRmsOmega = -1;

		[JsonProperty("P")]
		public double NominalInphoRmsPhi = -1;

		[JsonProperty("cameraOrientation")]
		public string SocetSetCameraOrientation;

		/// <summary>
		/// All three accuracy axes start at -10000 and keep it when their keys are absent.
		/// </summary>
		[JsonProperty("ax")]
		public double SocetSetPositionAccuracyX = -10000;

		[JsonProperty("ay")]
		public double SocetSetPositionAccuracyY = -10000;

		[JsonProperty("az")]
		public double SocetSetPositionAccuracyZ = -10000;

		[JsonProperty("coordinateUnits")]
		public string CoordinateUnits;

		[JsonProperty("angleUnits")]
		public string AngleUnits;

		[JsonProperty("latLongUnits")]
		public string LatLonUnits;

		[JsonProperty("heightOptions")]
		public string HeightOptions;

		[JsonProperty("geoId")]
		public string Geoid;

		/// <summary>
		/// Absent boolean keys leave these fields false.
		/// </summary>
		[JsonProperty("heightOutputWGS84")]
		public bool HeightOutputWGS84;

		[JsonProperty("scaleHeightOutput")]
		public bool ScaleHeightOutput;

		[JsonProperty("aveGrdHeight")]
		public double AveGrdHeight;

		[JsonProperty("shiftX")]
		public double ShiftX;

		[JsonProperty("shiftY")]
		public double ShiftY;

		[JsonProperty("shiftZ")]
		public double ShiftZ;

		[JsonProperty("kappaCardinal")]
		public double KappaCardinal;

		[JsonProperty("photoIDTimeTolerance")]
		public double PhotoIDTimeTolerance = -10000;

		[JsonProperty("photoIDEventTimeOffset")]
		public int PhotoIDEventTimeOffset = -10000;

		[JsonProperty("grid")]
		public string Grid;

		[JsonProperty("zone")]
		public string Zone;

		[JsonProperty("ellipsoid")]
		public string Ellipsoid;

		[JsonProperty("datum")]
		public string Datum;

		[JsonProperty("localTransf")]
		public string LocalTransf;

		[JsonProperty("targetEpoch")]
		public string TargetEpoch;

		/// <summary>
		/// Stays null when the JSON has no "rotationSequence" object.
		/// </summary>
		[JsonProperty("rotationSequence")]
		public RotationObject RotationSequence;

		[JsonProperty("realTime")]
		public string RealTime;

		[JsonProperty("outputFile")]
		public string OutputFile;
	}

	/// <summary>
	/// Three named rotation steps, one per field; each is null if its key is missing.
	/// </summary>
	public class RotationObject
	{
		[JsonProperty("first")]
		public RotationInnerObject first;

		[JsonProperty("second")]
		public RotationInnerObject second;

		[JsonProperty("third")]
		public RotationInnerObject third;
	}

	/// <summary>
	/// Both axis and angle are kept as strings exactly as the JSON gives them.
	/// </summary>
	public class RotationInnerObject
	{
		[JsonProperty("axis")]
		public string axis;

		[JsonProperty("angle")]
		public string angle;
	}
}
