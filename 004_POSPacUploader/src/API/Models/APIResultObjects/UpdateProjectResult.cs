/*
 * Update-project reply: "data" wraps the updated "project" object, read as the same Project type
 * the set-status reply uses.
 */
using POSPacUploader.Models.ResultObjects;
using Newtonsoft.Json;

namespace POSPacUploader.API.Models.APIResultObjects
{
    public class UpdateProjectResult : BaseResult
    {
        [JsonProperty(propertyName: "data")]
        public UpdateProjectResultData Data { get; set; }
    }

    public class UpdateProjectResultData
    {
        [JsonProperty(propertyName: "project")]
        public Project Project { get; set; }
    }
}
