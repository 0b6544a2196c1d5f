using log4net;
using POSPacUploader.API.Interfaces;
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.Models;
using System;

namespace POSPacUploader.API
{
    /// <summary>
    /// GET call with no body. The project ID travels in the URL instead.
    /// </summary>
    public class CheckEntitlementAPI : BaseAPI<CheckEntitementResult, object>, ICheckEntitlementAPI
    {

        public CheckEntitlementAPI()
        {
            ApiMethod = "GET";
            ApiPath = "/api/entitlements/checkEntitlement/";
        }

        /// <summary>
        /// Checks If the current project is entitled for Execution
        /// </summary>
        /// <param name="restClient">Rest Client</param>
        /// <param name="accessToken">Access token</param>
        /// <param name="projectId">ID of the Project that need to be checked for entitlement</param>
        /// <returns>APIResult containing result of the operation</returns>
        public APIResult<CheckEntitementResult> CheckEntitlement(
                                                                IRestClient restClient,
                                                                string accessToken,
                                                                string projectId)
        {
            // Unlike most sibling APIs, empty strings are rejected here too, and every failure
            // raises ArgumentException.
            if (restClient == null || string.IsNullOrEmpty(accessToken) || string.IsNullOrEmpty(projectId))
            {
                throw new ArgumentException("Invalid restClient or accessToken or projectId");
            }

            AuthorizationString = BEARER_STRING + accessToken;
            // The ID is appended to the path set in the constructor, e.g.
            // "/api/entitlements/checkEntitlement/" + "42" gives ".../checkEntitlement/42".
            ApiPath += projectId;

            return BuildAndExecuteRequest(restClient, null);


        }


    }


}
