/*
 * Start-execution reply: "data" holds an "execution" object whose ID, status, procedure ID and
 * submission time are all read as strings.
 */
using Newtonsoft.Json;
using POSPacUploader.Models.ResultObjects;


namespace POSPacUploader.API.Models.APIResultObjects
{
    public class StartExecutionResult : BaseResult
    {
        [JsonProperty(propertyName: "data")]
        public StartExecutionData Data { get; set; }
    }

    public class StartExecutionData
    {
        [JsonProperty(propertyName: "execution")]
        public ExecutionObject Execution { get; set; }
    }

    public class ExecutionObject
    {
        [JsonProperty(propertyName: "id")]
        public string ExecutionId { get; set; }

        [JsonProperty(propertyName: "execution_status")]
        public string ExecutionStatus { get; set; }

        [JsonProperty(propertyName: "procedure_id")]
        public string ProcedureId { get; set; }

        /// <summary>
        /// submitted_at stays a raw string; no date parsing is done here.
        /// </summary>
        [JsonProperty(propertyName: "submitted_at")]
        public string SubmittedTime { get; set; }
    }
}
