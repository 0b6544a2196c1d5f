/*
 * XML shape of a posbatch Lidar entry: its type, files and requested steps, plus custom lever arm,
 * mount offsets, QC and timing settings. UpdateProjectOperation marks a project as LiDAR QC when
 * it has any Lidar entries.
 */
using System;
using System.Xml.Serialization;

namespace POSPacUploader
{
    public partial class Lidar
    {
        public string Type;
        /// <summary>
        /// Lidar files appear as repeated LidarFile elements with no wrapper.
        /// </summary>
        [XmlElement("LidarFile")]
        public string[] LidarFile;
        public string CalibrateAndQC;
        public string ExportTrajectory;
        public string GeneratePointCloud;
        public LidarCustomSettings CustomSettings;
    }
    public class LidarCustomSettings
    {
        public double LeverX;
        public double LeverY;
        public double LeverZ;
        public double Tx;
        public double Ty;
        public double Tz;
        public int LiDARQCResolutionScale;
        public bool LiDARQCAdjustTrajectory;
        public bool ApplyUTCTimeOffset;
        public int UTCTimeOffset;
        public int TimeShift;
        public int RangeFilter;
        public int StartTimeTotalSec;
        public long StopTimeTotalSec;
    }
}
