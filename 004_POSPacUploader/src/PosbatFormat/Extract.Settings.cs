/*
 * Adds fields to the posbatch Extract element. FirstPosFile and LastPosFile bound the POS file
 * range that JsonBuilder takes, by file name, from the folder holding FirstPosFile.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace POSPacUploader
{
    public partial class Extract
    {
        public string FirstPosFile;
        public string LastPosFile;

        [DefaultValue(null)] public string StartTimeTotalSec;
        [DefaultValue(null)] public string StopTimeTotalSec;

        [DefaultValue(null)] public string OverrideDefaultAntenna;
        [DefaultValue(null)] public string AntennaManufacturer;
        [DefaultValue(null)] public string AntennaType;
    }
}
