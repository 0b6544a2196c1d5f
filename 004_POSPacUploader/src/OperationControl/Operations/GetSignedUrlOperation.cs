/*
 * Asks the project API for signed upload URLs for each file the upload will send and records them
 * for the upload step. It reads the access token, project ID and POSBat path from the shared
 * interactor, where AuthenticationOperation stores the token. It collects file info for the POSBat
 * file, the POS files beside the first POS file, and the base, photo ID, lidar and custom file
 * lists, and sends them in one request. Returned URL groups are saved back on the interactor, and
 * completed or skipped results point on to StartUploadOperation.
 */
using System;
using POSPacUploader.EventArguments;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.Models;
using POSPacUploader.Models.ResultObjects;
using POSPacUploader.API;
using POSPacUploader.API.Models.APIRequestObjects;
using POSPacUploader.OperationControl.Models;
using System.IO;
using POSPacUploader.API.Models;
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.Utils;

namespace POSPacUploader.OperationControl.Operations
{
    class GetSignedUrlOperation : BaseOperation
    {
        public GetSignedUrlOperation(OperationWorkflow context) {
            _operationWorkflowStrategy = context._operationWorkflowStrategy;
            _operationWorkflowInteractor = context._operationWorkflowInteractor;
        }

        public override OperationResultArgs Execute()
        {
            // Set here rather than in the constructor, and before the skip check, so that
            // GetOperationSkippedArgs also carries the StartUploadOperation factory.
            _nextOperation = (context) => { return new StartUploadOperation(context); };
            if (CanSkipOperation(ApplicationUtils.getTypeAsString(this)))
            {
                return GetOperationSkippedArgs();
            }
            Log.Instance.Debug("Starting GetSignedUrlOperation");
            Log.Instance.Info("Getting signed urls...");
            try
            {
                string access_token = _operationWorkflowInteractor.GetAccessToken();
                string projectId = _operationWorkflowInteractor.GetProjectID();
                string posbatPath = _operationWorkflowInteractor.GetPOSBatPath();

                // The POSBat file gets its own signed URL, separate from the data file groups.
                FileInfoForSignedURLRequest posbat = _operationWorkflowInteractor.GetFileSystemHelper().GetFileInfoForSignedURLRequest(posbatPath);

                // Add data file info to the request.
                Posbat posbatObj = _operationWorkflowInteractor.GetPosbat();
                // A null Posbat, POSBatch or Project throws here and is turned into a failed
                // result by the catch below.
                string projectName = posbatObj.POSBatch.Project.Name;

                // Each array stays null when its group has no files.
                FileInfoForSignedURLRequest[] posFiles = null;
                FileInfoForSignedURLRequest[] baseFiles = null;
                FileInfoForSignedURLRequest[] photoIDFiles = null;
                FileInfoForSignedURLRequest[] lidarFiles = null;
                FileInfoForSignedURLRequest[] customFiles = null;
                // If the project has no Extract, the null-conditional gives null, GetDirectoryName
                // returns null and POS files are left out; the null path is still stored on the
                // interactor.
                string posFilesPath = Path.GetDirectoryName(posbatObj.POSBatch.Project.Extract?.FirstPosFile);
                _operationWorkflowInteractor.SetPosFilesPath(posFilesPath);
                if (posFilesPath != null)
                {
                    string firstPosFileExtension = Path.GetExtension(posbatObj.POSBatch.Project.Extract?.FirstPosFile);
                    // Extract is non-null here because posFilesPath was derived from it.
                    string firstPosFileNameWithoutExtension = Path.GetFileNameWithoutExtension(posbatObj.POSBatch.Project.Extract.FirstPosFile);
                    string lastPosFileNameWithoutExtension = Path.GetFileNameWithoutExtension(posbatObj.POSBatch.Project.Extract.LastPosFile);
                    // One file name shared by the first and last POS file selects all its numbered
                    // parts; otherwise every file with the first file's extension is taken.
                    // Example: first run1.000, last run1.004 gives run1.*; first a.000, last b.000
                    // gives *.000.
                    string filter = firstPosFileNameWithoutExtension == lastPosFileNameWithoutExtension ? $"{firstPosFileNameWithoutExtension}.*" : $"*{firstPosFileExtension}";
                    posFiles = _operationWorkflowInteractor.GetFileSystemHelper().GetFileNamesWithMultipartFlagFromDirectory(posFilesPath, filter);
                }

                string[] customFilesPath = _operationWorkflowInteractor.GetCustomFilesPath();
                string[] baseFilesPath = _operationWorkflowInteractor.GetBaseFilesPath();
                string[] photoIdFilesPath = _operationWorkflowInteractor.GetPhotoIdFilesPath();
                string[] lidarFilesPath = _operationWorkflowInteractor.GetLidarFilesPath();
                // Custom files also need a CustomFiles entry in the POSBat itself; the other three
                // groups only need a non-empty path list.
                if (posbatObj.POSBatch.CustomFiles != null && customFilesPath.Length != 0)
                {
                    customFiles = _operationWorkflowInteractor.GetFileSystemHelper()
                        .GetFileNamesWithMultipartFlagFromFilesPath(customFilesPath);
                }

                if (baseFilesPath != null && baseFilesPath.Length != 0) {
                    baseFiles = _operationWorkflowInteractor.GetFileSystemHelper().GetFileNamesWithMultipartFlagFromFilesPath(baseFilesPath);                    
                }

                if (photoIdFilesPath != null && photoIdFilesPath.Length != 0)
                {
                    photoIDFiles = _operationWorkflowInteractor.GetFileSystemHelper().GetFileNamesWithMultipartFlagFromFilesPath(photoIdFilesPath);                   
                }

                if (lidarFilesPath != null && lidarFilesPath.Length != 0) {
                    lidarFiles = _operationWorkflowInteractor.GetFileSystemHelper().GetFileNamesWithMultipartFlagFromFilesPath(lidarFilesPath);                   
                }

                var getSignedUrlsRequestParams = new GetSignedUrlsRequestParams
                {
                    ProjectId = projectId,
                    ProjectName = projectName,
                    Posbat = posbat,
                    PosFiles = posFiles,
                    BaseFiles = baseFiles,
                    PhotoIDFiles = photoIDFiles,
                    LidarFiles= lidarFiles,
                    CustomFiles = customFiles
                };
                APIResult<GetSignedUrlsResult> result = _operationWorkflowInteractor.GetSignedUrlsApi().GetSignedUrls(new RestClient(), access_token, getSignedUrlsRequestParams);

                // Each URL group is stored only when the response contains it, so a missing group
                // leaves any value already on the interactor unchanged; the POSBat URL is stored
                // unconditionally.
                if (result.Error == null)
                {
                    if (result.Result.Data.Pos != null)
                    {
                        _operationWorkflowInteractor.SetPosFilesUrls(result.Result.Data.Pos);
                    }
                    if (result.Result.Data.BaseFiles != null)
                    {
                        _operationWorkflowInteractor.SetBaseFilesUrls(result.Result.Data.BaseFiles);
                    }
                    if (result.Result.Data.PhotoId != null)
                    {
                        _operationWorkflowInteractor.SetPhotoIdUrls(result.Result.Data.PhotoId);                     
                    }
                    if (result.Result.Data.LidarFiles != null)
                    {
                        _operationWorkflowInteractor.SetLidarFilesUrls(result.Result.Data.LidarFiles);
                    }
                    if (result.Result.Data.CustomFiles != null)
                    {
                        _operationWorkflowInteractor.SetCustomFilesUrls(result.Result.Data.CustomFiles);
                    }

                    _operationWorkflowInteractor.SetPosbatFileUrl(result.Result.Data.PosbatFile);                    
                    return new OperationCompletedResultArgs
                    {
                        ShouldUpdateStatus = true,
                        StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_GET_SIGNED_URLS_SUCCEEDED,
                        NextOperation = _nextOperation
                    };
                }

                // Failures here request a status update, unlike authentication failures, and carry
                // no next operation.
                return new OperationFailedResultArgs
                {
                    Message = result.Error,
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_GET_SIGNED_URLS_FAILED,
                    ShouldUpdateStatus = true
                };
            }
            catch (Exception e)
            {
                // Exceptions from file inspection, the request or a missing response part all end
                // as the same failure code with the exception message; nothing is logged.
                return new OperationFailedResultArgs {Message = e.Message, StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_GET_SIGNED_URLS_FAILED, ShouldUpdateStatus = true };
            }           
        }
    }
}
