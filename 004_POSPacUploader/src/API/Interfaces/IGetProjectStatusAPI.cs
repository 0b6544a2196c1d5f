/*
 * Contract for fetching the processing status and result files of one project by ID.
 */
using POSPacUploader.Models;
using POSPacUploader.API.Models.APIResultObjects;

namespace POSPacUploader.API.Interfaces
{
    public interface IGetProjectStatusAPI
    {
        APIResult<GetProjectStatusResult> GetProjectStatus(IRestClient restClient, string accessToken, string projectID);
    }
}
