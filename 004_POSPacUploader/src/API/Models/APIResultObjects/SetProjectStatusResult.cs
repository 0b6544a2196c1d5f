/*
 * Set-status reply: "data" wraps a "project" object mapped to Project, alongside the common
 * BaseResult fields.
 */
using Newtonsoft.Json;
using POSPacUploader.Models.ResultObjects;

namespace POSPacUploader.API.Models.APIResultObjects
{
    public class SetProjectStatusResult : BaseResult
    {
        [JsonProperty(propertyName: "data")]
        public SetProjectStatusData Data { get; set; }
    }

    public class SetProjectStatusData
    {
        [JsonProperty(propertyName: "project")]
        public Project Project { get; set; }
    }
}
