/*
 * Contract for fetching the full stored record of one project by ID, authorised by an access
 * token.
 */
using POSPacUploader.Models;
using POSPacUploader.API.Models.APIResultObjects;

namespace POSPacUploader.API.Interfaces
{
    public interface IGetCompleteProjectDetailsAPI
    {
        APIResult<GetCompleteProjectDetailsResult> GetCompleteProjectDetails(IRestClient restClient, string accessToken, string projectID);
    }
}
