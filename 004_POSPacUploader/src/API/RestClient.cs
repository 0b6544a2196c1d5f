/*
 * Sends HTTP requests and wraps every reply that has a response, successful or not, in an
 * HttpResponse with body text, status and headers. One overload calls the configured server with a
 * JSON body and an optional Authorization header. The other sends raw bytes to a full URL, as the
 * upload code does for signed URLs.
 */
using POSPacUploader.API.Interfaces;
using POSPacUploader.Models;
using POSPacUploader.Models.Response;
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;


namespace POSPacUploader.API
{
    public class RestClient : IRestClient
    {

        public HttpResponse ExecuteRequest(string apiPath,string method,string requestData,string authorizationString)
        {
            // POST must carry a body. GET is sent without one, so a null body is allowed there.
            if (apiPath == null || method == null || (method.Equals("POST") && requestData == null))
            {
                throw new ArgumentNullException("apiPath, method or requestData cannot be null");
            }
            if(apiPath != null && !apiPath.StartsWith("/"))
            {
                throw new ArgumentException("apiPath should start with forward slash");
            }

            if(method.Equals("GET") && !string.IsNullOrEmpty(requestData))
            {
                throw new ProtocolViolationException("GET request cannot have request data");
            }

            // Sets TLS 1.2 on the process-wide ServicePointManager, so it applies to every later
            // connection too, not just this request.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // The base URL comes from the POSPacURL app setting. That is why apiPath must start
            // with a slash, for example "/api/projects".
            WebRequest request = WebRequest.Create(ConfigurationManager.AppSettings.Get("POSPacURL") + apiPath);
            request.ContentType = "application/json; charset=UTF-8";
            request.Method = method;
            if(authorizationString != null)
            {
                request.Headers.Add("Authorization", authorizationString);
            }
            // Every method except GET writes a body. ContentLength is set from the UTF-8 byte
            // count, not the character count.
            if (!method.Equals("GET"))
            {
                var buff = Encoding.UTF8.GetBytes(requestData);
                request.ContentLength = buff.Length;
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(buff, 0, buff.Length);
                }
            }

            try
            {
                var webResponse = (HttpWebResponse)request.GetResponse();
                return GetHttpResponse(webResponse);
            }
            catch(WebException e) when (e.Response != null)
            {
                return GetHttpResponse((HttpWebResponse)e.Response);
            }
        }

        /// <summary>
        /// No Authorization header is added, and the body is sent as octet-stream bytes. The caller
        /// supplies the complete URL, including any signed query string.
        /// </summary>
        public HttpResponse ExecuteRequest(string url , string method , byte[] requestData)
        {
            if (requestData == null || url == null)
            {
                throw new ArgumentNullException("url or requestData cannot be null");
            }
            var request = WebRequest.Create(url);
            request.ContentType = "application/octet-stream"; //Force binary content type
            request.Method = method;

            using (var stream = request.GetRequestStream())
            {
                stream.Write(requestData, 0, requestData.Length);
            }
            try
            {
                var webResponse = (HttpWebResponse)request.GetResponse();
                return GetHttpResponse(webResponse);
            }
            catch (WebException e) when (e.Response != null)
            {
                return GetHttpResponse((HttpWebResponse)e.Response);
            }
        }

        private HttpResponse GetHttpResponse(HttpWebResponse webResponse)
        {
            var responseObj = new HttpResponse();
            using (var streamReader =
                        new StreamReader(webResponse.GetResponseStream()))
            {
                // The whole body is read as text, even for byte uploads. The headers are kept
                // because multipart uploads read each part's ETag from them.
                responseObj.ResponseData = streamReader.ReadToEnd();
                responseObj.Status = webResponse.StatusCode;
                responseObj.ResponseHeaders = webResponse.Headers;
                return responseObj;
            }
        }
    }
}
