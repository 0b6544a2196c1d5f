/*
 * Updates an existing project with a PUT to the projects path plus the project ID, using a bearer
 * token. The body reuses the create-project parameters. The reply goes through the project
 * response handling, so a server message ends up in Error.
 */
using POSPacUploader.API.Interfaces;
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.API.Models.APIRequestObjects;
using POSPacUploader.Models;
using POSPacUploader.Models.ResultObjects;
using System;

namespace POSPacUploader.API
{
    public class UpdateProjectAPI :BaseProjectAPI< UpdateProjectResult, CreateProjectRequestParams>, IUpdateProjectAPI
    {
        public UpdateProjectAPI()
        {
            ApiPath = "/api/projects/";
            ApiMethod = "PUT";
        }

        public APIResult<UpdateProjectResult> UpdateProject(
            IRestClient restClient,
            string accessToken,
            string projectID,
            CreateProjectRequestParams requestParams)
        {
            // Unlike CreateProjectAPI, this does not check the body's Name or UserMetaInfoId. Only
            // null or empty arguments are rejected.
            if (restClient == null || string.IsNullOrEmpty(accessToken) ||
                string.IsNullOrEmpty(projectID) || requestParams == null)
            {
                throw new ArgumentException("Invalid restClient or accessToken or projectID or requestParams");
            }

            AuthorizationString = BEARER_STRING + accessToken;
            // The ID is appended to the current ApiPath, for example "/api/projects/" + "42" gives
            // "/api/projects/42".
            ApiPath = ApiPath + projectID;

            return BuildAndExecuteRequest(restClient, requestParams);
        }

    }
}
