/*
 * Newtonsoft.Json models for the parameters used to generate a posbatch file, with each member
 * bound to a camelCase JSON key. POSBatGenerationParams holds the project-level settings and nests
 * ProcessingModeParameters, while Export describes one export output. Newtonsoft reads and writes
 * public fields as well as properties, so the mix of both here behaves alike.
 */
using Newtonsoft.Json;

namespace POSPacUploader.POSBatFileGeneration.Models
{
    public class POSBatGenerationParams
    {
        [JsonProperty("projectName")] public string ProjectName { get; set; }
        [JsonProperty("processingMode")] public string ProcessingMode { get; set; }
        [JsonProperty("projectDirectory")] public string ProjectDirectory { get; set; }
        [JsonProperty("gnssMode")] public string GnssMode { get; set; }
        
        /// <summary>
        /// These values, the time totals below included, are strings, so they are carried as given
        /// with no numeric conversion.
        /// </summary>
        [JsonProperty("kernel")] public string Kernel;
        [JsonProperty("autoSelectDownload")] public string AutoSelectDownload;
        [JsonProperty("multipathType")] public string MultipathType;
        
        [JsonProperty("version")] public string Version;
        [JsonProperty("parameters")] public ProcessingModeParameters Parameters { get; set; }
        
        [JsonProperty("startTimeTotalSec")] public string StartTimeTotalSec;
        [JsonProperty("stopTimeTotalSec")] public string StopTimeTotalSec;
        
        [JsonProperty("overrideDefaultAntenna")] public string OverrideDefaultAntenna;
        [JsonProperty("antennaManufacturer")] public string AntennaManufacturer;
        [JsonProperty("antennaType")] public string AntennaType;
        
        [JsonProperty("gnssReceiver")] public string GnssReceiver;
        [JsonProperty("imuContext")] public string ImuContext;
        [JsonProperty("includeHighRate")] public string IncludeHighRate;
        [JsonProperty("forceGpsOnly")] public string ForceGpsOnly;
    }
    
    
    /// <summary>
    /// This Export is in the POSBatFileGeneration.Models namespace and is a separate class from the
    /// XML Export in POSPacUploader.
    /// </summary>
    public class Export
    {
        [JsonProperty("outputFile")] public string OutputFile;
        [JsonProperty("outputFormat")] public string OutputFormat;
        /// <summary>
        /// Lever arm and TX/TY/TZ values start at -1.0. Newtonsoft leaves the initializer value
        /// when the JSON omits a key, so an omitted key reads back as -1.0.
        /// </summary>
        [JsonProperty("leverX")] public double LeverX = -1.0;
        [JsonProperty("leverY")] public double LeverY = -1.0;
        [JsonProperty("leverZ")] public double LeverZ = -1.0;
        /// <summary>
        /// The JSON keys TX, TY and TZ are uppercase, unlike the other keys.
        /// </summary>
        [JsonProperty("TX")] public double Tx = -1.0;
        [JsonProperty("TY")] public double Ty = -1.0;
        [JsonProperty("TZ")] public double Tz = -1.0;
        [JsonProperty("eventNum")] public string EventNum;
        [JsonProperty("heightOptions")] public string HeightOptions;
        [JsonProperty("realTime")] public string RealTime;
        [JsonProperty("ellipsoid")] public string Ellipsoid;
        [JsonProperty("datum")] public string Datum;
        [JsonProperty("targetEpoch")] public string TargetEpoch;
        [JsonProperty("heightOutputWGS84")] public string HeightOutputWGS84;
        [JsonProperty("coordinateUnits")] public string CoordinateUnits;
        [JsonProperty("latLonUnits")] public string LatLonUnits;
        [JsonProperty("grid")] public string Grid;
        [JsonProperty("zone")] public string Zone;
        [JsonProperty("localTransf")] public string LocalTransf;

    }
}
