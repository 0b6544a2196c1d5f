/*
 * Maps the full stored project record; unlike the other results, its fields sit at the top level
 * rather than under "data". Most values are read as strings, including numeric ones such as
 * dgaasId.
 */
using Newtonsoft.Json;
using POSPacUploader.Models.ResultObjects;

namespace POSPacUploader.API.Models.APIResultObjects
{
    public class GetCompleteProjectDetailsResult : BaseResult
    {
        /// <summary>
        /// Uses the MissionLocation declared below in this namespace, not the request-side class of
        /// the same shape.
        /// </summary>
        [JsonProperty(propertyName: "missionLocation")]
        public MissionLocation MissionLocation { get; set; }

        /// <summary>
        /// Read from the "_id" key, not "projectId".
        /// </summary>
        [JsonProperty(propertyName: "_id")]
        public string ProjectId { get; set; }

        [JsonProperty(propertyName: "name")]
        public string ProjectName { get; set; }

        [JsonProperty(propertyName: "userMetaInfoId")]
        public string UserMetaInfoId { get; set; }

        [JsonProperty(propertyName: "notificationEmail")]
        public string NotificationEmail { get; set; }

        [JsonProperty(propertyName: "sourceId")]
        public string SourceId { get; set; }

        [JsonProperty(propertyName: "reqTimestamp")]
        public string RequestedTimestamp { get; set; }

        [JsonProperty(propertyName: "status")]
        public string ProjectStatus { get; set; }

        /// <summary>
        /// Kept under its raw key name; nothing here interprets it.
        /// </summary>
        [JsonProperty(propertyName: "__v")]
        public string __V { get; set; }

        /// <summary>
        /// A string here, while CreateProjectRequestParams sends dgaasId as an int; Newtonsoft
        /// converts a JSON number into this string property.
        /// </summary>
        [JsonProperty(propertyName: "dgaasId")]
        public string DGaasId { get; set; }

        [JsonProperty(propertyName: "imuType")]
        public string ImuType { get; set; }

        /// <summary>
        /// Lowercase-first property name, matching the request class's spelling.
        /// </summary>
        [JsonProperty(propertyName: "isCloudQC")]
        public string isCloudQC { get; set; }

        [JsonProperty(propertyName: "missionTime")]
        public string MissionTime { get; set; }

        [JsonProperty(propertyName: "processingMode")]
        public string ProcessingMode { get; set; }

        [JsonProperty(propertyName: "processingType")]
        public string ProcessingType { get; set; }

        [JsonProperty(propertyName: "product")]
        public string Product { get; set; }

        [JsonProperty(propertyName: "serialNumber")]
        public string SerialNumber { get; set; }

        [JsonProperty(propertyName: "inputDirectory")]
        public string InputDirectory { get; set; }

        [JsonProperty(propertyName: "outputDirectory")]
        public string OutputDirectory { get; set; }


        [JsonProperty(propertyName: "executionDataDirectory")]
        public string ExecutionDataDirectory { get; set; }

        /// <summary>
        /// Two execution IDs are kept apart: TDGLExecutionId and ExecutionId come from different
        /// keys.
        /// </summary>
        [JsonProperty(propertyName: "tdglExecutionId")]
        public string TDGLExecutionId { get; set; }

        [JsonProperty(propertyName: "executionId")]
        public string ExecutionId { get; set; }

        /// <summary>
        /// Stays null when the reply has no "executionFailureReason" key.
        /// </summary>
        [JsonProperty(propertyName: "executionFailureReason")]
        public string ExecutionFailureReason { get; set; }
    }

    /// <summary>
    /// Same keys as the request-side MissionLocation but a distinct type, so values must be copied
    /// field by field to move between them.
    /// </summary>
    public class MissionLocation
    {
        [JsonProperty(propertyName: "latitude")]
        public string Latitude { get; set; }

        [JsonProperty(propertyName: "longitude")]
        public string Longitude { get; set; }

        [JsonProperty(propertyName: "altitude")]
        public string Altitude { get; set; }
    }
}
