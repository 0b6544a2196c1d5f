/*
 * Contract for updating an existing project by ID, reusing the same CreateProjectRequestParams
 * body that project creation sends.
 */
using POSPacUploader.Models;
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.API.Models.APIRequestObjects;

namespace POSPacUploader.API.Interfaces
{
    public interface IUpdateProjectAPI
    {
        APIResult<UpdateProjectResult> UpdateProject(IRestClient restClient, string accessToken, string projectID, CreateProjectRequestParams requestParams);
    }
}
