/*
 * Posts GetSignedUrlsRequestParams to the execution prepare endpoint with a bearer token and
 * returns the upload URLs. It extends BaseAPI directly, so on an error status Error holds the
 * status name, and the parsed body is kept if it is valid JSON.
 */
using POSPacUploader.API.Interfaces;
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.API.Models.APIRequestObjects;
using POSPacUploader.Models;
using System;

namespace POSPacUploader.API
{
    class GetSignedUrlsAPI : BaseAPI<GetSignedUrlsResult, object>, IGetSignedUrlsAPI
    {
        public GetSignedUrlsAPI()
        {
            ApiMethod = "POST";
            ApiPath = "/api/execution/prepare";
        }

        public APIResult<GetSignedUrlsResult> GetSignedUrls(IRestClient restClient, string accessToken, GetSignedUrlsRequestParams getSignedUrlsRequestParams)
        {
            if (restClient == null || string.IsNullOrEmpty(accessToken) || getSignedUrlsRequestParams == null)
            {
                throw new ArgumentException("Invalid restClient or accessToken or requestParams");
            }

            AuthorizationString = BEARER_STRING + accessToken;

            // The parameter type is object, so any request object is serialized as the JSON body.
            return BuildAndExecuteRequest(restClient, getSignedUrlsRequestParams);
        }
    }
}
