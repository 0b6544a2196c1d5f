/*
 * Contract for starting processing of a project; the reply carries the new execution's ID and
 * status.
 */
using POSPacUploader.Models;
using POSPacUploader.API.Models.APIResultObjects;

namespace POSPacUploader.API.Interfaces
{
    public interface IStartExecutionAPI
    {
        APIResult<StartExecutionResult> StartExecution(IRestClient restClient, string accessToken, StartExecutionRequestParams executionParams);
    }
}
