/*
 * Contract for listing the contents of one or more directory paths, authorised by an access token
 * and sent through the given rest client.
 */
using POSPacUploader.Models;
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.API.Models.APIRequestObjects;

namespace POSPacUploader.API.Interfaces
{
    public interface IBrowseDirectoryAPI
    {

        APIResult<BrowseDirectoryResult> BrowseDirectory(IRestClient restClient, string accessToken, BrowseDirectoryRequestParams requestParams);
    }
}
