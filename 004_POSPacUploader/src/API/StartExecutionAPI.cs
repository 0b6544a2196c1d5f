/*
 * Starts processing of an uploaded project by posting its ID to the execute endpoint with a bearer
 * token. It returns a StartExecutionResult, or an Error from the server's message when the call
 * fails.
 */
using POSPacUploader.API.Interfaces;
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.Models;
using System;

namespace POSPacUploader.API
{
    public class StartExecutionAPI : BaseProjectAPI<StartExecutionResult, StartExecutionRequestParams>,
        IStartExecutionAPI
    {
        public StartExecutionAPI()
        {
            ApiMethod = "POST";
            ApiPath = "/api/projects/execute";
        }
        public APIResult<StartExecutionResult> StartExecution(
            IRestClient restClient,
            string accessToken,
            StartExecutionRequestParams executionParams)
        {
            if (restClient == null || accessToken == null || executionParams == null)
            {
                throw new ArgumentNullException("RestClient or AccessToken or ExecutionParams is null");
            }

            // The authorization header is set before validation. A missing Id still throws before
            // any request is sent.
            AuthorizationString = BEARER_STRING + accessToken;
            ValidateExecutionParams(executionParams);
            return BuildAndExecuteRequest(restClient, executionParams);
        }

        private void ValidateExecutionParams(StartExecutionRequestParams executionParams)
        {
            // The Id is the body's only field, so an empty one would give the server nothing to
            // run.
            if(string.IsNullOrEmpty(executionParams.Id))
            {
                throw new ArgumentException("id is missing");
            }
        }
    }
}
