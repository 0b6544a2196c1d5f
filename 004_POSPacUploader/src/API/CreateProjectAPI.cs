/*
 * Creates a project by posting its name and user meta-info ID to the projects endpoint with a
 * bearer token. It throws on null arguments or missing required fields before any request is made.
 * It returns a ProjectResult, or an Error taken from the server's message when the call fails.
 */
using POSPacUploader.API.Interfaces;
using POSPacUploader.API.Models.APIRequestObjects;
using POSPacUploader.Models;
using POSPacUploader.Models.ResultObjects;
using System;

namespace POSPacUploader.API
{
    public class CreateProjectAPI : BaseProjectAPI<ProjectResult, CreateProjectRequestParams>, ICreateProjectAPI
    {
        public CreateProjectAPI()
        {
            ApiPath = "/api/projects";
            ApiMethod = "POST";
        }
        public APIResult<ProjectResult> CreateProject(
            IRestClient restClient,            
            string accessToken,
            CreateProjectRequestParams projectParams)
        {
            // Only null is rejected for the token here. Other callers also reject an empty token,
            // but this one does not.
            if (restClient == null || accessToken == null || projectParams == null)
            {
                throw new ArgumentNullException("RestClient, accessToken or projeectParams is null");
            }

            ValidateRequestParams(projectParams);
            AuthorizationString = BEARER_STRING + accessToken;

            return BuildAndExecuteRequest(restClient, projectParams);
        }

        /// <summary>
        /// Name is checked before UserMetaInfoId. A request missing both reports only the missing
        /// name.
        /// </summary>
        private void ValidateRequestParams(CreateProjectRequestParams reqParams)
        {
            if(string.IsNullOrEmpty(reqParams.Name))
            {
                throw new ArgumentException("Missing name property for creating project");
            }
            if (string.IsNullOrEmpty(reqParams.UserMetaInfoId))
            {
                throw new ArgumentException("Missing UserMetaInfoId property for creating project");
            }
        }
    }
}
