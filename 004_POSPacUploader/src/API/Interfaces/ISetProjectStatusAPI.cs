/*
 * Contract for setting a project's status string; the project ID goes as a separate argument, not
 * inside the request body.
 */
using POSPacUploader.Models;
using POSPacUploader.Models.ResultObjects;
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.API.Models.APIRequestObjects;


namespace POSPacUploader.API.Interfaces
{
   public interface ISetProjectStatusAPI
    {
        APIResult<SetProjectStatusResult> SetProjectStatus(IRestClient restClient, string accessToken, string projectID, SetProjectStatusRequestParams requestParams);
    }
}
