/*
 * Adds XML custom settings to the posbatch ExteriorOrientation element. They cover photo ID input,
 * lever arm and mount offsets, output format, units and height handling, projection,
 * format-specific accuracy values and a rotation sequence. JsonBuilder reads PhotoIDFile from the
 * first orientation entry and uploads that file as a photo_ids source.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace POSPacUploader
{
    public partial class ExteriorOrientation
    {
        public CustomSettings CustomSettings;
    }

    public class CustomSettings
    {
        public string PhotoIDFile;
        public string PhotoIDFormat;
        /// <summary>
        /// Lever and T values start at 0.0 and carry no DefaultValue, so they are always written.
        /// </summary>
        public double LeverX = 0.0;
        public double LeverY = 0.0;
        public double LeverZ = 0.0;
        public double Tx = 0.0;
        public double Ty = 0.0;
        public double Tz = 0.0;
        public string OutputFormat;
        public string EventNum;
        /// <summary>
        /// Fields marked -1 or -10000 are left out of the output only when they hold exactly that
        /// value. An unset double holds 0, and that 0 is written.
        /// </summary>
        [DefaultValue(-1)] public double EventTimeShift;
        [DefaultValue(-10000)] public double OutputRateInterval;
        public string CoordinateUnits;
        public string AngleUnits;
        public string LatLonUnits;
        public string HeightOptions;
        public string Geoid;
        /// <summary>
        /// Plain bool and double fields without DefaultValue are always written, even when false or
        /// 0.
        /// </summary>
        public bool HeightOutputWGS84;
        public bool ScaleHeightOutput;
        public double AveGrdHeight;
        public double ShiftX;
        public double ShiftY;
        public double ShiftZ;
        public double KappaCardinal;
        public string Grid;
        public string Zone;
        public string Ellipsoid;
        public string Datum;
        public string LocalTransf;
        public string TargetEpoch;
        public string InphoProjectVersion;
        [DefaultValue(null)] public string UseNominalInphoRmsValues;
        [DefaultValue(-1)] public double NominalInphoRmsKappa;
        [DefaultValue(-1)] public double NominalInphoRmsOmega;
        [DefaultValue(-1)] public double NominalInphoRmsPhi;
        public string ShapefileType;
        public string SocetSetCameraOrientation;
        [DefaultValue(-10000)] public double SocetSetPositionAccuracyX;
        [DefaultValue(-10000)] public double SocetSetPositionAccuracyY;
        [DefaultValue(-10000)] public double SocetSetPositionAccuracyZ;
        public RotationObject RotationSequence;
        [DefaultValue(null)] public string RealTime;
        [DefaultValue(null)] public string OutputFile;
        [DefaultValue(-10000)] public double PhotoIDTimeTolerance;
        [DefaultValue(-10000)] public int PhotoIDEventTimeOffset;
    }
}
