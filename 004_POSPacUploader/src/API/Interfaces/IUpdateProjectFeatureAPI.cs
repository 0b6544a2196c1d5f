/*
 * Contract for setting a project's processing features (processing mode, GNSS mode, data type,
 * dynamic model) through the given rest client with an access token.
 */
using POSPacUploader.Models;
using POSPacUploader.Models.ResultObjects;
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.API.Models.APIRequestObjects;

namespace POSPacUploader.API.Interfaces
{
    public interface IUpdateProjectFeatureAPI
    {
        APIResult<UpdateProjectFeatureResult> UpdateProjectFeature(IRestClient restClient, string accessToken, UpdateProjectFeatureRequestParams requestParams);
    }
}
