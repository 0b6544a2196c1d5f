/*
 * Contract for creating a project from CreateProjectRequestParams with an access token, returning
 * a ProjectResult.
 */
using POSPacUploader.Models;
using POSPacUploader.Models.ResultObjects;
using POSPacUploader.API.Models.APIRequestObjects;


namespace POSPacUploader.API.Interfaces
{
    public interface ICreateProjectAPI
    {
        APIResult<ProjectResult> CreateProject(IRestClient restClient, string accessToken, CreateProjectRequestParams projectParams);
    }
}
