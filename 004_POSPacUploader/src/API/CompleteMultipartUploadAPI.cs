/*
 * Asks the server to assemble a file whose parts were uploaded one by one. It posts the file ID
 * and the list of part numbers with their ETags, using a bearer token.
 */
using POSPacUploader.API.Interfaces;
using POSPacUploader.API.Models.APIRequestObjects;
using POSPacUploader.Models;
using POSPacUploader.Models.Response;
using System;

namespace POSPacUploader.API
{
    public class CompleteMultipartUploadAPI : BaseAPI<HttpResponse, CompleteMultipartUploadRequestParams>
    {
        public CompleteMultipartUploadAPI()
        {
            ApiMethod = "POST";
            ApiPath = "/api/execution/assemble";
        }
        public HttpResponse CompleteMultipartUpload(IRestClient restClient,
                                                        string accessToken,
                                                        CompleteMultipartUploadRequestParams requestBody)
        {
            if (restClient == null || string.IsNullOrEmpty(accessToken) || requestBody == null)
            {
                throw new ArgumentException("Invalid restClient or accessToken or requestBody");
            }

            AuthorizationString = BEARER_STRING + accessToken;
            // Calls ExecuteRequest instead of BuildAndExecuteRequest, so the reply is not parsed
            // as JSON. The caller gets the raw HttpResponse and must check its Status itself.
            return ExecuteRequest(restClient, requestBody);
        }
    }
}
