/*
 * Declares the create-dataset request body, its result and the contract that sends the request
 * through a rest client with an access token.
 */
using POSPacUploader.Models;
using POSPacUploader.Models.ResultObjects;
using Newtonsoft.Json;

namespace POSPacUploader.API.Interfaces
{
    public class CreateDatasetRequestParams
    {
        [JsonProperty(propertyName: "projectId")]
        public string ProjectId { get; set; }
    }

    /// <summary>
    /// Inherits the common result fields from BaseResult; the new dataset ID arrives nested inside
    /// the JSON "data" object rather than at the top level.
    /// </summary>
    public class CreateDatasetResult : BaseResult
    {
        [JsonProperty(propertyName: "data")]
        public CreateDatasetResultData Data { get; set; }
    }

    public class CreateDatasetResultData
    {
        [JsonProperty(propertyName: "datasetId")]
        public string DatasetId { get; set; }
    }

    public interface ICreateDatasetAPI
    {
        POSPacUploader.Models.APIResult<CreateDatasetResult> CreateDataset(IRestClient restClient, string accessToken, CreateDatasetRequestParams requestParams);
    }
}
