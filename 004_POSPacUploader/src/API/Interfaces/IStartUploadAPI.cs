/*
 * Contract for uploading files from a local directory to the FileUrlDetails entries that the
 * signed-URL result supplies.
 */
using POSPacUploader.Models;
using POSPacUploader.Models.ResultObjects;
using POSPacUploader.API.Models.APIResultObjects;


namespace POSPacUploader.API.Interfaces
{
    public interface IStartUploadAPI
    {
        APIResult<StartUploadResult> StartUpload(IRestClient restClient, FileUrlDetails[] urls, string directoryPath, string accessToken);
    }
}
