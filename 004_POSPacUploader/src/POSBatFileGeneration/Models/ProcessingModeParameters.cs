/*
 * Newtonsoft.Json models for the processing-mode section of the generation parameters: base
 * position and station files, coordinate info, exterior orientation and export lists. Bsci here is
 * the JSON-side class in POSBatFileGeneration.Models. Names used inside this namespace resolve to
 * it, not to the XML Bsci in POSPacUploader.
 */
using Newtonsoft.Json;

namespace POSPacUploader.POSBatFileGeneration.Models
{
    public class ProcessingModeParameters
    {
        [JsonProperty("basePosition")] public string BasePosition { get; set; }
        [JsonProperty("baseStationFilesDirectory")] public string BaseStationFilesDirectory { get; set; }
        [JsonProperty("baseStationCoordinateInfo")] public BaseStationCoordinateInfo BaseStationCoordinateInfo;
        [JsonProperty("exteriorOrientation")] public ExteriorOrientation[] ExteriorOrientation;
        [JsonProperty("export")] public Export[] Export;
    }

    public class BaseStationCoordinateInfo
    {
        [JsonProperty("stationId")] public string StationId;
        [JsonProperty("bsci")] public Bsci Bsci;
        [JsonProperty("useAvePos")] public string UseAvePos;
        [JsonProperty("useRtxPos")] public string UseRtxPos;
        [JsonProperty("isBsciRequired")] public string isBsciRequired;
        [JsonProperty("coordinateQuality")] public string CoordinateQuality;
        [JsonProperty("enablePlateModelVelocity")] public string EnablePlateModelVelocity;
    }

    public class Bsci
    {
        [JsonProperty("frame")] public string Frame;
        [JsonProperty("epoch")] public string Epoch;
        [JsonProperty("ellipsoid")] public string Ellipsoid;
        /// <summary>
        /// Position is a nested object of strings here, whereas the posbatch XML Bsci stores Posllh
        /// as a double array.
        /// </summary>
        [JsonProperty("posllh")] public POSllh Posllh;
        [JsonProperty("antHtFromData")] public string AntHtFromData;
        [JsonProperty("antHt")] public string AntHt;
        [JsonProperty("reference")] public string Reference;
        [JsonProperty("velneu")] public string Velneu;
    }
    
    public class POSllh
    {
        [JsonProperty("latitude")] public string Latitude;
        [JsonProperty("longitude")] public string Longitude;
        /// <summary>
        /// The C# Altitude field maps to the JSON key height.
        /// </summary>
        [JsonProperty("height")] public string Altitude;
        [JsonProperty("units")] public string Units;
    }
}
