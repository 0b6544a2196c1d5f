using log4net;
using Newtonsoft.Json;
using POSPacUploader.API.Interfaces;
using POSPacUploader.Models;
using POSPacUploader.Models.Response;
using POSPacUploader.Models.ResultObjects;
using System;

namespace POSPacUploader.API
{
    /// <summary>
    /// This abstract class represents an API that can be called against POSPac website.
    /// 
    /// It knows how to build a Request [using additional parameters if provided]
    /// 
    /// It knows how to process generic JSON responses and also error statuses.
    /// It also knows how to process responses that need to returned in a specific
    /// format specified by the actual sub classes.
    /// </summary>
    /// <typeparam name="TResult">
    /// Type of the object that represents expected Response
    /// </typeparam>
    /// <typeparam name="TRequestParams">
    /// Type of the object that represents request body for HTTP POST and PUT
    /// This can be Null if the particular HTTP call does not require a body
    /// </typeparam>
    public abstract class BaseAPI<TResult, TRequestParams> : IAPI<TResult>
    {
        /// <summary>
        /// Bearer String that should be passed with each Authenticated API call
        /// </summary>
        public const string BEARER_STRING = "Bearer ";

        /// <summary>
        /// API Path. This specifies the PATH component to form 
        /// the complete URL.
        /// 
        /// This property if accessible to subclasses and Should be set 
        /// in their constructor.
        /// </summary>
        public string ApiPath
        {
            get;
            protected set;
        }

        /// <summary>
        /// API Method: Specifies whether the API call is GET/POST/PUT.
        /// This property is accessible to subclasses and Should be set in their
        /// constructor.
        /// </summary>
        public string ApiMethod
        {
            get;
            protected set;
        }

        /// <summary>
        /// This property specifies the authorization string that should be passed to POSPac server
        /// This property is accessible to subclasses.
        /// </summary>
        public string AuthorizationString
        {
            get; protected set;
        }

        /// <summary>
        /// This method builds and executes a request and returns an object containing the Result.
        /// </summary>
        /// <param name="restClient">Rest Client that should be used to make the request</param>
        /// <param name="requestParams">Request Parameters for HTTP POST or PUT</param>
        /// <returns>APIResult</returns>
        protected APIResult<TResult> BuildAndExecuteRequest(IRestClient restClient,
                                                                TRequestParams requestParams)
        {
            // The response is processed only after the request returns. Exceptions thrown by the
            // rest client pass straight to the caller.
            HttpResponse respObj = ExecuteRequest(restClient, requestParams);

            return processResponse(respObj);
        }

        /// <summary>
        /// This method processes successful responses and error responses.
        /// The default implementation processes all kinds of Responses 
        /// Error responses are processed by deserializing the data to a JSON object
        /// 
        /// The sub classes may override this method if they need to process the Response
        /// in a specific manner
        /// </summary>
        /// <param name="responseObj">Response Object</param>
        /// <returns>APIResult containing processed object</returns>
        virtual public APIResult<TResult> processResponse(HttpResponse responseObj)
        {
            // This literal must match AuthenticationAPI's ApiPath exactly. Otherwise the token
            // response body, which carries the access token, gets written to the debug log.
            if (ApiPath == "/api/auth/token")
            {
                Log.Instance.DebugFormat("API Response {0}", responseObj.Status.ToString());
            }
            else
            {
                Log.Instance.DebugFormat("API Response {0} {1}", responseObj.Status.ToString(), responseObj.ResponseData);
            }
            APIResult<TResult> retVal = new APIResult<TResult>();

            // Only 200 and 201 count as success. Every other status, including other 2xx codes,
            // goes to the error branch.
            if (responseObj.Status == System.Net.HttpStatusCode.OK
                || responseObj.Status == System.Net.HttpStatusCode.Created)
            {
                // This call sits outside any try, so a malformed body on a success status throws
                // to the caller instead of producing a result.
                retVal.Result = JsonConvert.DeserializeObject<TResult>(responseObj.ResponseData);
            }
            else
            {
                // Error holds the enum name, e.g. "NotFound" for 404. Callers can tell failure
                // from success by Error being non-null.
                retVal.Error = responseObj.Status.ToString();
                try
                {
                    // Error bodies are parsed into the same TResult shape, so callers can read
                    // server error fields when the body fits.
                    retVal.Result = JsonConvert.DeserializeObject<TResult>(responseObj.ResponseData);
                }
                catch (Exception)
                {
                    // An error body that cannot be parsed leaves Result as null (or the default
                    // for a value type) while Error still carries the status.
                    retVal.Result = default(TResult);
                }

            }
            return retVal;
        }

        /// <summary>
        /// Executes the Request by building the JSON data using the requestParams
        /// object.
        /// 
        /// If the request has no Parameters ,null can be passed for this parameter.
        /// </summary>
        /// <param name="restClient">Requested Client to use to call POSPac server</param>
        /// <param name="requestParams">Request parameters. This parameter can be Null if API call does not need any params</param>
        /// <returns>HttpResponse containing the Response Object</returns>
        protected HttpResponse ExecuteRequest(IRestClient restClient,
                                                TRequestParams requestParams)
        {
            string requestData = null;
            // Null params produce a null body rather than the JSON text "null". GET calls rely on
            // this.
            if (requestParams != null)
            {
                requestData = JsonConvert.SerializeObject(requestParams);
            }
            // The token request body contains client_id and client_secret, so only the method and
            // path are logged for it.
            if (ApiPath == "/api/auth/token")
            {
                Log.Instance.DebugFormat("API Request {0} {1}",
                 ApiMethod, ApiPath);
            }
            else
            {
                Log.Instance.DebugFormat("API Request {0} {1} {2}",
                 ApiMethod, ApiPath, requestData);
            }
            // AuthorizationString is whatever the last call set on this instance, or null if
            // nothing set it.
            return restClient.ExecuteRequest(ApiPath, ApiMethod, requestData, AuthorizationString);
        }

    }
}
