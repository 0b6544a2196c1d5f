/*
 * Adds XML custom settings to the posbatch Export element. This Export is the POSPacUploader
 * partial class, not the JSON model of the same name.
 */
using System.ComponentModel;

namespace POSPacUploader
{
    public partial class Export
    {
        [DefaultValue(null)] public ExportCustomSettings CustomSettings;
    }

    [DefaultValue(null)]
    public class ExportCustomSettings
    {
        public string OutputFile;
        public string OutputFormat;
        /// <summary>
        /// DefaultValue(-1) only stops XmlSerializer from writing a value of exactly -1; it doesn't
        /// set the field. A new instance holds 0, and that 0 is written.
        /// </summary>
        [DefaultValue(-1)] public double LeverX;
        [DefaultValue(-1)] public double LeverY;
        [DefaultValue(-1)] public double LeverZ;
        [DefaultValue(-1)] public double Tx;
        [DefaultValue(-1)] public double Ty;
        [DefaultValue(-1)] public double Tz;
        public string EventNum;
        public string HeightOptions;
        [DefaultValue(null)] public string HeightOutputWGS84;
        public string RealTime;
        [DefaultValue(null)] public string CoordinateUnits;
        [DefaultValue(null)] public string LatLonUnits;
        [DefaultValue(null)] public string Grid;
        [DefaultValue(null)] public string Zone;
        public string Ellipsoid;
        public string Datum;
        public string TargetEpoch;
        public string LocalTransf;
    }
}
