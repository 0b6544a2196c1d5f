using POSPacUploader.API;
using POSPacUploader.API.Models.APIRequestObjects;
using POSPacUploader.EventArguments;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.Utils;
using System;

namespace POSPacUploader.OperationControl.Operations
{
    /// <summary>
    /// Tells POSPac Cloud that the upload of the project is done. Last operation of the upload workflow.
    /// </summary>
    public class FinishUploadOperation : BaseOperation
    {
        public FinishUploadOperation(OperationWorkflow context)
        {
            _operationWorkflowStrategy = context._operationWorkflowStrategy;
            _operationWorkflowInteractor = context._operationWorkflowInteractor;
        }

        public override OperationResultArgs Execute()
        {
            if (CanSkipOperation(ApplicationUtils.getTypeAsString(this)))
                return GetOperationSkippedArgs();

            Log.Instance.Debug("Starting FinishUploadOperation");
            Log.Instance.Info("Finishing upload...");
            try
            {
                var result = _operationWorkflowInteractor.GetFinishUploadAPI().FinishUpload(new RestClient(), _operationWorkflowInteractor.GetAccessToken(),
                    new FinishUploadRequestParams() { Id = _operationWorkflowInteractor.GetProjectID() });
                if (result.Error == null)
                {
                    return new OperationCompletedResultArgs()
                    {
                        ShouldUpdateStatus = true,
                        StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_FINISH_UPLOAD_SUCCEEDED,
                        NextOperation = _nextOperation
                    };
                }
                return new OperationFailedResultArgs() { StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_FINISH_UPLOAD_FAILED, Message = result.Error, ShouldUpdateStatus = true };
            }
            catch (Exception e)
            {
                Log.Instance.Error("Caught exception in FinishUploadOperation \n " + e);
                return new OperationFailedResultArgs() { StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_FINISH_UPLOAD_FAILED, Message = e.Message, ShouldUpdateStatus = true };
            }
        }
    }
}
