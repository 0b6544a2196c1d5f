/*
 * Body of the feature-update request: a project ID and one nested feature list naming processing
 * mode, GNSS mode, data type and, optionally, a dynamic model.
 */
using Newtonsoft.Json;

namespace POSPacUploader.API.Models.APIRequestObjects
{
    public class UpdateProjectFeatureRequestParams
    {
        [JsonProperty(propertyName: "projectId")]
        public string ProjectId { get; set; }

        [JsonProperty(propertyName: "featureList")]
        public UpdateProjectFeatureList FeatureList { get; set; }
    }

    public class UpdateProjectFeatureList
    {
        [JsonProperty(propertyName: "processingMode")]
        public string ProcessingMode { get; set; }

        [JsonProperty(propertyName: "gnssMode")]
        public string GNSSMode { get; set; }

        [JsonProperty(propertyName: "dataType")]
        public string DataType { get; set; }

        /// <summary>
        /// Ignored when null, so the key is left out of the JSON entirely rather than sent as null.
        /// </summary>
        [JsonProperty(propertyName: "dynamicModel", NullValueHandling = NullValueHandling.Ignore)]
        public string DynamicModel { get; set; }
    }
}
