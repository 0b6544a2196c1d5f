/*
 * Changes a project's status with a PUT to the status path followed by the project ID. The body is
 * SetProjectStatusRequestParams and the header is a bearer token. The project response handling
 * turns a server error message into the Error field.
 */
using POSPacUploader.API.Interfaces;
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.API.Models.APIRequestObjects;
using POSPacUploader.Models;
using System;

namespace POSPacUploader.API
{
    public class SetProjectStatusAPI : BaseProjectAPI<SetProjectStatusResult,SetProjectStatusRequestParams>,ISetProjectStatusAPI
    {
        public SetProjectStatusAPI()
        {
            ApiPath = "/api/projects/status/";
            ApiMethod = "PUT";
        }

        /// <summary>
        /// Set Project Status.
        /// </summary>
        /// <returns></returns>
        public APIResult<SetProjectStatusResult> SetProjectStatus(IRestClient restClient,
                                                   string accessToken,
                                                   string projectID,
                                                   SetProjectStatusRequestParams requestParams)
        {

            // Every argument is checked in one test, including a non-empty Status in the body. Any
            // failure throws the same generic ArgumentException before a request is made.
            if (restClient == null || string.IsNullOrEmpty(accessToken) || string.IsNullOrEmpty(projectID)
                || requestParams == null || string.IsNullOrEmpty(requestParams.Status))
            {
                throw new ArgumentException("Invalid argument to SetProjectStatus");
            }

            // The project ID is appended to the current ApiPath, for example
            // "/api/projects/status/" + "42".
            ApiPath += projectID;
            AuthorizationString = BEARER_STRING + accessToken;
            return BuildAndExecuteRequest(restClient, requestParams);
        }
    }
}
