/*
 * Sends a project feature update as a PUT to /api/features/ through the inherited BaseAPI request
 * pipeline.
 */
using System;
using POSPacUploader.API.Interfaces;
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.API.Models.APIRequestObjects;
using POSPacUploader.Models;
using POSPacUploader.Models.Response;
using POSPacUploader.Models.ResultObjects;

namespace POSPacUploader.API
{
    public class UpdateProjectFeatureAPI : BaseAPI<UpdateProjectFeatureResult, UpdateProjectFeatureRequestParams>, IUpdateProjectFeatureAPI
    {
        public UpdateProjectFeatureAPI()
        {
            // Method and path are fixed once per instance in the constructor.
            ApiMethod = "PUT";
            ApiPath = "/api/features/";

        }

        public APIResult<UpdateProjectFeatureResult> UpdateProjectFeature(IRestClient restClient, string accessToken, UpdateProjectFeatureRequestParams requestParams)
        {
            // Rejects a null client, a null or empty token, or a null body with ArgumentException
            // before anything is sent.
            if (restClient == null || string.IsNullOrEmpty(accessToken) || requestParams == null)
            {
                throw new ArgumentException("Invalid restclient or accessToken or requestParams");
            }
            // Stored on the instance for the inherited request step, with the token prefixed by
            // BEARER_STRING.
            AuthorizationString = BEARER_STRING + accessToken;
            return BuildAndExecuteRequest(restClient, requestParams);
        }
    }
}
