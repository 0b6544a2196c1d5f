/*
 * Transport contract with two overloads: one takes an API path and an authorization string, the
 * other a full URL and raw bytes.
 */
using POSPacUploader.Models.Response;
using System;

namespace POSPacUploader.API.Interfaces
{
    public interface IRestClient
    {
        HttpResponse ExecuteRequest(string apiPath, string method, string requestData, string authorizationString);

        HttpResponse ExecuteRequest(string url, string method, Byte[] requestData);
    }
}
