using POSPacUploader.API;
using POSPacUploader.EventArguments;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.Utils;
using System;

namespace POSPacUploader.OperationControl.Operations
{
    /// <summary>
    /// Asks POSPac Cloud for the status of the project and keeps what it answers.
    /// </summary>
    public class QueryProjectStatusOperation : BaseOperation
    {
        public QueryProjectStatusOperation(OperationWorkflow context)
        {
            _operationWorkflowStrategy = context._operationWorkflowStrategy;
            _operationWorkflowInteractor = context._operationWorkflowInteractor;
            if (context.GetType().Name == INPUT_OUTPUT_DATASET_DOWNLOAD_OPERATION_WORKFLOW)
                _nextOperation = (workflow) => { return new QueryCompleteProjectDetailsOperation(workflow); };
        }

        public override OperationResultArgs Execute()
        {
            if (CanSkipOperation(ApplicationUtils.getTypeAsString(this)))
                return GetOperationSkippedArgs();

            Log.Instance.Debug("Starting QueryProjectStatusOperation");
            Log.Instance.Info("Querying project status...");
            try
            {
                var result = _operationWorkflowInteractor.GetProjectStatusAPI().GetProjectStatus(new RestClient(), _operationWorkflowInteractor.GetAccessToken(), _operationWorkflowInteractor.GetProjectID());
                if (result.Error != null)
                {
                    return new OperationFailedResultArgs() { StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_QUERY_PROJECT_STATUS_FAILED, Message = result.Error, ShouldUpdateStatus = false };
                }

                var data = result.Result.Data;
                _operationWorkflowInteractor.SetProjectStatusAsString(data.ProjectStatus);
                _operationWorkflowInteractor.SetStatusType(data.StatusType);
                _operationWorkflowInteractor.SetReason(data.Reason);
                _operationWorkflowInteractor.SetProjectName(data.ProjectName);
                _operationWorkflowInteractor.SetProjectProcessingResult(data.Results != null && data.Results.Length > 0 ? data.Results[0] : null);
                _operationWorkflowInteractor.SetSbetStats(data.SbetStats);
                return new OperationCompletedResultArgs()
                {
                    ShouldUpdateStatus = false,
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_QUERY_PROJECT_STATUS_SUCCEEDED,
                    NextOperation = _nextOperation
                };
            }
            catch (Exception e)
            {
                Log.Instance.Error("Caught exception in QueryProjectStatusOperation \n " + e);
                return new OperationFailedResultArgs() { StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_QUERY_PROJECT_STATUS_FAILED, Message = e.Message, ShouldUpdateStatus = false };
            }
        }
    }
}
