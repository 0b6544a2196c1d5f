/*
 * Contract for marking an upload finished by file ID; the reply carries only the common BaseResult
 * fields.
 */
using POSPacUploader.Models;
using POSPacUploader.API.Models.APIRequestObjects;
using POSPacUploader.Models.ResultObjects;

namespace POSPacUploader.API.Interfaces
{
    public interface IFinishUploadAPI
    {
		    APIResult<BaseResult> FinishUpload(IRestClient restClient,string accessToken,FinishUploadRequestParams uploadParams);
	}
}
