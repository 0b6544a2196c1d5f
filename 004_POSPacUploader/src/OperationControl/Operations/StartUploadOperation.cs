/*
 * Uploads a project's files in groups with one StartUpload call per group: the POSBat file first,
 * then POS, base, photo-ID, lidar and custom files. Each call uses a fresh RestClient and the
 * workflow's access token, while URLs and local paths come from the shared workflow interactor. A
 * FAILURE status from any call stops every later group. The last result therefore decides between
 * UPLOAD_SUCCEEDED, which chains to FinishUploadOperation, and UPLOAD_FAILED.
 */
using POSPacUploader.API;
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.EventArguments;
using POSPacUploader.Models.ResultObjects;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.Utils;
using System;
using System.IO;

namespace POSPacUploader.OperationControl.Operations
{
    /// <summary>
    /// Performs upload of project files.
    /// </summary>
    public class StartUploadOperation : BaseOperation
    {
        public StartUploadOperation(OperationWorkflow context)
        {
            _operationWorkflowStrategy = context._operationWorkflowStrategy;
            _operationWorkflowInteractor = context._operationWorkflowInteractor;
        }

        public override OperationResultArgs Execute()
        {
            // FinishUploadOperation is attached only to the completed result below; the skip check
            // returns before any upload starts.
            _nextOperation = (context) => { return new FinishUploadOperation(context); };

            if (CanSkipOperation(ApplicationUtils.getTypeAsString(this)))
                return GetOperationSkippedArgs();

            Log.Instance.Debug("Starting StartUploadOperation");
            Log.Instance.Info("Starting upload...");
            try
            {
                // A null result from GetPosbatFileUrl throws here, and the catch reports it as
                // UPLOAD_FAILED.
                string posbatUrl = _operationWorkflowInteractor.GetPosbatFileUrl().Url;
                string posbatPath = _operationWorkflowInteractor.GetPOSBatPath();

                FileUrlDetails[] posFileUrls = _operationWorkflowInteractor.GetPosFilesUrls();
                string posFilesPath = _operationWorkflowInteractor.GetPosFilesPath();

                FileUrlDetails[] baseFileUrls = _operationWorkflowInteractor.GetBaseFilesUrls();
                string[] baseFilesPath = _operationWorkflowInteractor.GetBaseFilesPath();

                FileUrlDetails[] photoIdFileUrls = _operationWorkflowInteractor.GetPhotoIdFilesUrls();
                string[] photoIdFilesPath = _operationWorkflowInteractor.GetPhotoIdFilesPath();

                FileUrlDetails[] lidarFileUrls = _operationWorkflowInteractor.GetLidarFilesUrls();
                string[] lidarFilesPath = _operationWorkflowInteractor.GetLidarFilesPath();

                FileUrlDetails[] customFileUrls = _operationWorkflowInteractor.GetCustomFilesUrls();
                string[] customFilesPath = _operationWorkflowInteractor.GetCustomFilesPath();

                string token = _operationWorkflowInteractor.GetAccessToken();


                // The POSBat file is uploaded alone, named by its file name and sent from its own
                // directory. For example, a path D:\proj\job.posbat gives the Name job.posbat and
                // the directory D:\proj.
                FileUrlDetails posbatFileDetailObject = new FileUrlDetails()
                {
                    Name = Path.GetFileName(posbatPath),
                    Url = posbatUrl
                };

                FileUrlDetails[] posbatFileUrl = new FileUrlDetails[] { posbatFileDetailObject };
                var startUploadResult = _operationWorkflowInteractor.GetStartUploadAPI().StartUpload(new RestClient(), posbatFileUrl, Path.GetDirectoryName(posbatPath), token);
                if (startUploadResult.Result.Result != StartUploadStatus.FAILURE)
                {
                    // The POS group passes posFilesPath directly as its directory, while later
                    // groups take the directory of the first entry in their path arrays. This call
                    // needs no FAILURE check because the POSBat result was already tested.
                    if (posFileUrls != null)
                    {
                        startUploadResult = _operationWorkflowInteractor.GetStartUploadAPI().StartUpload(new RestClient(), posFileUrls, posFilesPath, token);
                    }

                    if (baseFileUrls != null && startUploadResult.Result.Result != StartUploadStatus.FAILURE)
                    {
                        // Only the first base path's directory is passed for the whole group. A
                        // null or empty path array alongside non-null URLs throws, which the catch
                        // turns into UPLOAD_FAILED.
                        startUploadResult = _operationWorkflowInteractor.GetStartUploadAPI().StartUpload(new RestClient(), baseFileUrls, Path.GetDirectoryName(baseFilesPath[0]), token);
                    }
                   
                    if (photoIdFileUrls != null && startUploadResult.Result.Result != StartUploadStatus.FAILURE)
                    {
                        startUploadResult = _operationWorkflowInteractor.GetStartUploadAPI().StartUpload(new RestClient(), photoIdFileUrls, Path.GetDirectoryName(photoIdFilesPath[0]), token);
                    }

                    if (lidarFileUrls != null && startUploadResult.Result.Result != StartUploadStatus.FAILURE)
                    {
                        startUploadResult = _operationWorkflowInteractor.GetStartUploadAPI().StartUpload(new RestClient(), lidarFileUrls, Path.GetDirectoryName(lidarFilesPath[0]), token);

                    }

                    if (customFileUrls != null && startUploadResult.Result.Result != StartUploadStatus.FAILURE)
                    {
                        startUploadResult = _operationWorkflowInteractor.GetStartUploadAPI().StartUpload(new RestClient(), customFileUrls, Path.GetDirectoryName(customFilesPath[0]), token);
                    }

                    // This final test catches a FAILURE from whichever group ran last, since that
                    // result overwrote the earlier ones.
                    if (startUploadResult.Result.Result != StartUploadStatus.FAILURE)
                    {
                        return new OperationCompletedResultArgs() { ShouldUpdateStatus = true, StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_UPLOAD_SUCCEEDED, NextOperation = _nextOperation };
                    }
                }
                // Reached when either the POSBat upload or a later group returned FAILURE; no
                // message is attached in this case.
                return new OperationFailedResultArgs() { ShouldUpdateStatus = true, StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_UPLOAD_FAILED };
            }
            catch (Exception e)
            {
                // Any exception, such as a null URL lookup or an empty path array, is logged in
                // full and returned as UPLOAD_FAILED with its message.
                Log.Instance.Error("Caught exception in StartUploadOperation \n " + e?.ToString());
                return new OperationFailedResultArgs() { StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_UPLOAD_FAILED, Message = e.Message, ShouldUpdateStatus = true };
            }
        }

    }
}
