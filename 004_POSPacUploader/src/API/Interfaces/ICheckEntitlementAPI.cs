/*
 * Contract for checking entitlement for one project ID with an access token, through the given
 * rest client.
 */
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.Models;

namespace POSPacUploader.API.Interfaces
{
   public interface ICheckEntitlementAPI
    {
        APIResult<CheckEntitementResult> CheckEntitlement(IRestClient restClient, string accessToken, string projectId);
    }
}
