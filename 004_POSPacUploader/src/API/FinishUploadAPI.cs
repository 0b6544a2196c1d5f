/*
 * Tells the server that the files of an upload are finished, by posting the upload's ID with a
 * bearer token. The result type is the plain BaseResult, so the only useful output is success or
 * an Error built from the server's message.
 */
using POSPacUploader.API.Interfaces;
using POSPacUploader.API.Models.APIRequestObjects;
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.Models;
using POSPacUploader.Models.ResultObjects;
using System;

namespace POSPacUploader.API
{
    public class FinishUploadAPI : 
        BaseProjectAPI<BaseResult,FinishUploadRequestParams>, 
        IFinishUploadAPI
    {
        public FinishUploadAPI()
        {
            ApiPath = "/api/projects/upload/finish";
            ApiMethod = "POST";
        }

        public APIResult<BaseResult> FinishUpload(IRestClient restClient,
                                                  string accessToken,
                                                  FinishUploadRequestParams uploadParams)
        {
            if(restClient == null || accessToken == null || uploadParams == null)
            {
                throw new ArgumentNullException("RestClient, accessToken or uploadParams is null");
            }

            // A missing Id throws ArgumentException here, before the authorization header is set
            // or any request goes out.
            ValidateRequestParams(uploadParams);

            AuthorizationString = BEARER_STRING + accessToken;
            return BuildAndExecuteRequest(restClient, uploadParams);
        }

        private void ValidateRequestParams(FinishUploadRequestParams reqParams)
        {
            // The Id is the only field the server needs, so it is the only one checked.
            if(string.IsNullOrEmpty(reqParams.Id))
            {
                throw new ArgumentException("Missing id property");
            }

        }

    }
}
