/*
 * Maps the project-status reply: under "data" sit the project's ID, name, status, status type and
 * reason, a list of produced result files, and an sbetStats block of durations and segment counts.
 */
using Newtonsoft.Json;
using POSPacUploader.Models.ResultObjects;

namespace POSPacUploader.API.Models.APIResultObjects
{
    public class GetProjectStatusResult : BaseResult
    {
        [JsonProperty(propertyName: "data")]
        public GetProjectStatusResultData Data { get; set; }
    }

    public class GetProjectStatusResultData
    {
        [JsonProperty(propertyName: "projectId")]
        public string ProjectID { get; set; }

        [JsonProperty(propertyName: "projectName")]
        public string ProjectName { get; set; }

        [JsonProperty(propertyName: "projectStatus")]
        public string ProjectStatus { get; set; }

        /// <summary>
        /// Kept separate from ProjectStatus; both are plain strings and nothing here restricts
        /// their values.
        /// </summary>
        [JsonProperty(propertyName: "statusType")]
        public string StatusType { get; set; }

        [JsonProperty(propertyName: "reason")]
        public string Reason { get; set; }

        /// <summary>
        /// Null when the reply has no "results" key, so check it before iterating.
        /// </summary>
        [JsonProperty(propertyName: "results")]
        public ProjectProcessingResult[] Results { get; set; }

        [JsonProperty(propertyName: "sbetStats")]
        public SbetStats SbetStats { get; set; }
    }

    public class ProjectProcessingResult
    {
        [JsonProperty(propertyName: "name")]
        public string Name { get; set; }

        /// <summary>
        /// display_name may differ from name; both are kept as received.
        /// </summary>
        [JsonProperty(propertyName: "display_name")]
        public string DisplayName { get; set; }

        [JsonProperty(propertyName: "md5")]
        public string MD5 { get; set; }

        [JsonProperty(propertyName: "url")]
        public string URL { get; set; }

        [JsonProperty(propertyName: "format")]
        public string Format { get; set; }

        [JsonProperty(propertyName: "compressed")]
        public bool Compressed { get; set; }

        [JsonProperty(propertyName: "uploaded_at")]
        public string UploadedAt { get; set; }

        [JsonProperty(propertyName: "group")]
        public string Group { get; set; }

        /// <summary>
        /// A long, so files over 2,147,483,647 bytes still fit.
        /// </summary>
        [JsonProperty(propertyName: "file_size")]
        public long FileSize { get; set; }
    }

    public class SbetStats
    {
        /// <summary>
        /// Durations are whole minutes, held as int.
        /// </summary>
        [JsonProperty(propertyName: "totalDurationInMinutes")]
        public int TotalDurationInMinutes { get; set; }

        [JsonProperty(propertyName: "nonZeroSpeedNumberOfSegments")]
        public int NonZeroSpeedNumberOfSegments { get; set; }

        [JsonProperty(propertyName: "nonZeroSpeedDurationInMinutes")]
        public int NonZeroSpeedDurationInMinutes { get; set; }
    }
}
