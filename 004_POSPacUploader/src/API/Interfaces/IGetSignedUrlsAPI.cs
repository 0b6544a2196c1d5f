/*
 * Contract for requesting upload URLs for a project's files, grouped by file category, with an
 * access token.
 */
using POSPacUploader.Models;
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.API.Models.APIRequestObjects;

namespace POSPacUploader.API.Interfaces
{
    public interface IGetSignedUrlsAPI
    {
        APIResult<GetSignedUrlsResult> GetSignedUrls(IRestClient restClient, string accessToken, GetSignedUrlsRequestParams getSignedUrlsRequestParams);
    }
}
