/*
 * Creates a dataset under an existing project by posting CreateDatasetRequestParams with a bearer
 * token. Arguments are checked before any network call. The reply goes through the project
 * response handling, which turns a server message into the Error field.
 */
using POSPacUploader.API.Interfaces;
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.Models;
using System;

namespace POSPacUploader.API
{
    public class CreateDatasetAPI : BaseProjectAPI<CreateDatasetResult, CreateDatasetRequestParams>, ICreateDatasetAPI
    {
        public CreateDatasetAPI()
        {
            ApiPath = "/api/projects/dataset";
            ApiMethod = "POST";
        }
        public APIResult<CreateDatasetResult> CreateDataset(IRestClient restClient, string accessToken, CreateDatasetRequestParams requestParams)
        {
            if (restClient == null || requestParams == null || string.IsNullOrEmpty(accessToken))
            {
                throw new ArgumentException("RestClient or accessToken or RequestParams is null");
            }

            // Validation runs before the header is set, so a bad ProjectId throws without touching
            // AuthorizationString.
            ValidateRequestParams(requestParams);
            AuthorizationString = BEARER_STRING + accessToken;

            return BuildAndExecuteRequest(restClient, requestParams);
        }

        private void ValidateRequestParams(CreateDatasetRequestParams requestParams)
        {
            // An empty ProjectId is rejected because the dataset would have no project to attach
            // to.
            if(string.IsNullOrEmpty(requestParams.ProjectId))
            {
                throw new ArgumentException("ProjectId is invalid");
            }
        }
    }
}
