using Newtonsoft.Json;
using POSPacUploader.API.Interfaces;
using POSPacUploader.API.Models.APIRequestObjects;
using POSPacUploader.Models;
using POSPacUploader.Models.Response;
using POSPacUploader.Models.ResultObjects;
using System;

namespace POSPacUploader.API
{
    /// <summary>
    /// Token endpoint for the client-credentials grant. It never sets AuthorizationString, so this
    /// request is sent with a null authorization value.
    /// </summary>
    public class AuthenticationAPI : BaseAPI<AuthenticationResult, AuthenticationRequestParams>, IAuthenticationAPI
    {
        // Setting URL and HTTP method. This will not change and hence can be set in 
        // constructor
        public AuthenticationAPI()
        {
            ApiPath = "/api/auth/token";
            ApiMethod = "POST";

        }


        /// <summary>
        /// Requests For Token from POSPac.
        /// </summary>
        /// <param name="restClient">Rest Client</param>
        /// <param name="requestParams">Request Parameters</param>
        /// <returns>AuthenticationResult containing token</returns>
        public APIResult<AuthenticationResult> RequestToken(IRestClient restClient, AuthenticationRequestParams requestParams)
        {
            // This check must run before ValidateRequestParams, which dereferences requestParams
            // without a null guard.
            if (restClient == null || requestParams == null)
            {
                throw new ArgumentNullException("RestClient and requestparams cannot be null");
            }
            ValidateRequestParams(requestParams);

            return BuildAndExecuteRequest(restClient, requestParams);
        }

        /// <summary>
        /// This method validates the request parameters
        /// </summary>
        /// <param name="requestParams"></param>
        private void ValidateRequestParams(AuthenticationRequestParams requestParams)
        {
            // The emptiness checks run before the grant type comparison, so a missing grant_type
            // is reported as missing rather than as the wrong value.
            if (string.IsNullOrEmpty(requestParams.GrantType))
            {
                throw new ArgumentException("Missing param - grant_type");
            }
            if (string.IsNullOrEmpty(requestParams.ClientId))
            {
                throw new ArgumentException("Missing param - client_id");
            }
            if (string.IsNullOrEmpty(requestParams.ClientSecret))
            {
                throw new ArgumentException("Missing param - client_secret");
            }

            // string.Equals(string) is ordinal and case-sensitive, so "Client_Credentials" is
            // rejected.
            if (!requestParams.GrantType.Equals("client_credentials"))
            {
                throw new ArgumentException("grant_type should be client_credentials");
            }
        }
    }
}
