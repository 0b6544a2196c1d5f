/*
 * Bundles an HTTP status code, the response body text and the response headers.
 */
using System.Net;

namespace POSPacUploader.Models.Response
{
    public class HttpResponse
    {
        public HttpStatusCode Status { get; set; }
        public string ResponseData { get; set; }
        public WebHeaderCollection ResponseHeaders { get; set; }
    }
}
