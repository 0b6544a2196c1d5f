using POSPacUploader.EventArguments;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.OperationControl.Models.OperationResultObjects;
using POSPacUploader.Utils;
using System;

namespace POSPacUploader.OperationControl.Operations
{
    /// <summary>
    /// Parses the posbat's first position file and keeps what it tells of the system for the project update.
    /// A file that can't be parsed gives no result, and the upload goes on.
    /// </summary>
    public class PositionFileParseOperation : BaseOperation
    {
        public PositionFileParseOperation(OperationWorkflow context)
        {
            _operationWorkflowStrategy = context._operationWorkflowStrategy;
            _operationWorkflowInteractor = context._operationWorkflowInteractor;
        }

        public override OperationResultArgs Execute()
        {
            _nextOperation = (context) => { return new UpdateProjectOperation(context); };

            if (CanSkipOperation(ApplicationUtils.getTypeAsString(this)))
                return GetOperationSkippedArgs();

            Log.Instance.Debug("Starting PositionFileParseOperation");
            Log.Instance.Info("Parsing position file...");
            try
            {
                PositionFileParseResult result = null;
                try
                {
                    result = _operationWorkflowInteractor.GetPositionFileParser().ParsePositionFile(_operationWorkflowInteractor.GetPositionFilePath());
                }
                catch (Exception e)
                {
                    Log.Instance.Error("Position file could not be parsed: " + e.Message);
                }
                _operationWorkflowInteractor.SetPositionFileParseResult(result);
                _operationWorkflowInteractor.GetProjectFeatureMapper().SetProductModel(result?.ProductModel);
                return new OperationCompletedResultArgs()
                {
                    ShouldUpdateStatus = true,
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_POSITION_FILE_PARSE_SUCCEEDED,
                    NextOperation = _nextOperation
                };
            }
            catch (Exception e)
            {
                Log.Instance.Error("Caught exception in PositionFileParseOperation \n " + e);
                return new OperationFailedResultArgs() { StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_POSITION_FILE_PARSE_FAILED, Message = e.Message, ShouldUpdateStatus = true };
            }
        }
    }
}
