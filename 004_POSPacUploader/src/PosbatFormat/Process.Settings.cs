/*
 * Adds the GNSS mode, navigation type, base station list and download options to the posbatch
 * Process element, plus optional receiver and IMU custom settings.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace POSPacUploader
{
    public partial class Process
    {
        public string GnssMode;
        public string GnssNavType;
        [DefaultValue(null)] public string MultipathType;

        /// <summary>
        /// JsonBuilder uploads every DataFile of every entry in this list as a base station source.
        /// </summary>
        public BatchBaseStationCoordinateInfo[] SingleBaseList;
        [DefaultValue(null)] public string AutoSelectDownload;
        [DefaultValue(null)] public string ForceGpsOnly;

        [DefaultValue(null)] public ProcessCustomSettings CustomSettings;
    }

    public class ProcessCustomSettings
    {
        [DefaultValue(null)] public string GnssReceiver;
        [DefaultValue(null)] public string ImuContext;
        [DefaultValue(null)] public string IncludeHighRate;
    }
}
