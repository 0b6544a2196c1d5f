/*
 * Contract for requesting an access token through a supplied rest client, returning an
 * AuthenticationResult wrapped in an APIResult.
 */
using POSPacUploader.Models;
using POSPacUploader.Models.ResultObjects;
using POSPacUploader.API.Models.APIRequestObjects;

namespace POSPacUploader.API.Interfaces
{
    public interface IAuthenticationAPI
    {
        APIResult<AuthenticationResult> RequestToken(IRestClient restClient, AuthenticationRequestParams requestParams);
    }
}
