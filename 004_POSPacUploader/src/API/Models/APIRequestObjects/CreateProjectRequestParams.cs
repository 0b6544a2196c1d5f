/*
 * Request bodies for creating or updating a project: the top-level class maps each property to a
 * camelCase JSON key, with the mission location and billable options as nested objects.
 */
using Newtonsoft.Json;

/// <summary>
/// This file contains all the request objects that are passed as data in 
/// Create Project, Update Project operations
/// </summary>
namespace POSPacUploader.API.Models.APIRequestObjects
{
    public class CreateProjectRequestParams
    {
        [JsonProperty(propertyName: "name")]
        public string Name { get; set; }

        [JsonProperty(propertyName: "imuType")]
        public string ImuType { get; set; }

        /// <summary>
        /// Sent as a JSON number, whereas the project-details result reads dgaasId back as a
        /// string.
        /// </summary>
        [JsonProperty(propertyName: "dgaasId")]
        public int DgaasId { get; set; }

        [JsonProperty(propertyName: "missionTime")]
        public string Missiontime { get; set; }

        [JsonProperty(propertyName: "serialNumber")]
        public string SerialNumber { get; set; }

        [JsonProperty(propertyName: "productType")]
        public string ProductType { get; set; }

        /// <summary>
        /// The C# name differs from the wire key: ProductModel is sent as "product".
        /// </summary>
        [JsonProperty(propertyName: "product")]
        public string ProductModel { get; set; }

        [JsonProperty(propertyName: "missionLocation")]
        public MissionLocation MissionLocation { get; set; }

        [JsonProperty(propertyName: "notificationEmail")]
        public string NotificationEmail { get; set; }

        [JsonProperty(propertyName: "userMetaInfoId")]
        public string UserMetaInfoId { get; set; }

        [JsonProperty(propertyName: "processingMode")]
        public string ProcessingMode { get; set; }

        [JsonProperty(propertyName: "processingType")]
        public string ProcessingType { get; set; }

        /// <summary>
        /// A string, not a bool like IsExtractOnly, so it serializes as a quoted JSON value holding
        /// whatever text is assigned.
        /// </summary>
        [JsonProperty(propertyName: "isCloudQC")]
        public string isCloudQC { get; set; }

        /// <summary>
        /// Being a non-nullable bool, it is sent as false when never set.
        /// </summary>
        [JsonProperty(propertyName: "isExtractOnly")]
        public bool IsExtractOnly { get; set; }

        [JsonProperty(propertyName: "chargeables")]
        public Chargeables Chargeables { get; set; }

    }


    /// <summary>
    /// Coordinates travel as strings; APIResultObjects declares its own MissionLocation of the same
    /// shape, so a file importing both namespaces must qualify the name.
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

    public class Chargeables
    {
        [JsonProperty(propertyName: "isLidarQc")]
        public bool IsLidarQc { get; set; }
    }
}
