/*
 * Defines the project-ID request and status result for dataset creation, and the API contract that
 * sends the request with a RestClient and access token.
 */
using POSPacUploader.Models;
using POSPacUploader.Utils;

namespace POSPacUploader.API.Interfaces
{
    public class CreateDatasetRequestParams
    {
        public string ProjectId { get; set; }
    }

    public class CreateDatasetResult
    {
        public string Status { get; set; }
    }

    public interface ICreateDatasetAPI
    {
        APIResult<CreateDatasetResult> CreateDataset(RestClient apiClient, string accessToken, CreateDatasetRequestParams requestParams);
    }
}
