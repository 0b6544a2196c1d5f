/*
 * Body carrying the new project status as a single "status" string.
 */
using Newtonsoft.Json;

namespace POSPacUploader.API.Models.APIRequestObjects
{
    public class SetProjectStatusRequestParams
    {
        [JsonProperty(propertyName: "status")]
        public string Status { get; set; }
    }
}
