/*
 * Request body for starting an execution. Its single Id is written as the JSON field "id".
 */
using Newtonsoft.Json;

namespace POSPacUploader.API
{
    public class StartExecutionRequestParams
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    }
}
