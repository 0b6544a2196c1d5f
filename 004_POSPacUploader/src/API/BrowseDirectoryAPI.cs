/*
 * Sends a POST with a list of directory paths to the project browse-path endpoint, using a bearer
 * token. The parsed reply goes through the project response handling, where a server error message
 * moves into Error and the result is dropped.
 */
using POSPacUploader.API.Interfaces;
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.API.Models.APIRequestObjects;
using POSPacUploader.Models;
using System;

namespace POSPacUploader.API
{
    class BrowseDirectoryAPI : BaseProjectAPI<BrowseDirectoryResult,object>,IBrowseDirectoryAPI
    {

        public BrowseDirectoryAPI()
        {
            ApiMethod = "POST";
        }

        public APIResult<BrowseDirectoryResult> BrowseDirectory(IRestClient restClient,
                                                                string accessToken,
                                                                BrowseDirectoryRequestParams requestParams)
        {
            if (restClient == null || accessToken == null || requestParams == null)
            {
                throw new ArgumentNullException("RestClient or accessToken or DirectoryPath is null");
            }
            // Only the first entry of DirectoryPaths is checked. If its path is null or empty, the
            // call throws before any request is sent.
            ValidateRequestParams(requestParams);

            // The path is assigned on every call, since the constructor sets only the method.
            ApiPath = "/api/projects/browse-path";
            AuthorizationString = BEARER_STRING + accessToken;
           
            return BuildAndExecuteRequest(restClient, requestParams);

        }

        private void ValidateRequestParams(BrowseDirectoryRequestParams requestParams)
        {
            if(string.IsNullOrEmpty(requestParams.DirectoryPaths[0].DirectoryPath))
            {
                throw new ArgumentException("Missing directoryPath property");
            }
        }

    }
}
