/*
 * Defines a JSON shape of status, message and nested data, with Newtonsoft.Json property names
 * fixed by the attributes rather than by the C# names.
 */
using Newtonsoft.Json;
using POSPacUploader.API.Models.APIResultObjects;

namespace POSPacUploader.OperationControl.Models
{
    public class OutputResultObject
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("data")]
        public OutputResultData Data { get; set; }
    }

    public class OutputResultData
    {
        /// <summary>
        /// Properties marked NullValueHandling.Ignore are left out of the JSON when null, so an
        /// object with only status fields set serializes without them. projectStatus and statusType
        /// carry no such setting and are always written, as null when unset.
        /// </summary>
        [JsonProperty("projectId", NullValueHandling = NullValueHandling.Ignore)]
        public string ProjectId { get; set; }

        [JsonProperty("projectName", NullValueHandling = NullValueHandling.Ignore)]
        public string ProjectName { get; set; }

        [JsonProperty("accessToken", NullValueHandling = NullValueHandling.Ignore)]
        public string AccessToken { get; set; }

        [JsonProperty("projectStatus")]
        public string ProjectStatus { get; set; }

        [JsonProperty("results", NullValueHandling = NullValueHandling.Ignore)]
        public ProjectProcessingResult Result { get; set; }

        [JsonProperty("statusType")]
        public string StatusType { get; set; }

        [JsonProperty("reason", NullValueHandling = NullValueHandling.Ignore)]
        public string Reason { get; set; }

        [JsonProperty("sbetStats", NullValueHandling = NullValueHandling.Ignore)]
        public SbetStats SbetStats { get; set; }
    }
}
