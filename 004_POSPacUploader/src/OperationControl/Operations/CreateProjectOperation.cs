using POSPacUploader.API;
using POSPacUploader.API.Models.APIRequestObjects;
using POSPacUploader.EventArguments;
using POSPacUploader.Models;
using POSPacUploader.Models.ResultObjects;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.Utils;
using System;

namespace POSPacUploader.OperationControl.Operations
{
    /// <summary>
    /// Creates the project in POSPac Cloud and keeps the project id it gets back.
    /// </summary>
    public class CreateProjectOperation : BaseOperation
    {
        public CreateProjectOperation(OperationWorkflow context)
        {
            _operationWorkflowStrategy = context._operationWorkflowStrategy;
            _operationWorkflowInteractor = context._operationWorkflowInteractor;
        }

        public override OperationResultArgs Execute()
        {
            _nextOperation = (context) => { return new PreparePOSPacDataOperation(context); };

            if (CanSkipOperation(ApplicationUtils.getTypeAsString(this)))
                return GetOperationSkippedArgs();

            Log.Instance.Debug("Starting CreateProjectOperation");
            Log.Instance.Info("Creating project...");
            try
            {
                var projectParams = new CreateProjectRequestParams()
                {
                    Name = _operationWorkflowInteractor.GetPosbat().POSBatch.Project.Name,
                    UserMetaInfoId = _operationWorkflowInteractor.GetUserMetaInformation(),
                    NotificationEmail = _operationWorkflowInteractor.GetProjectNotificationEmail()
                };
                APIResult<ProjectResult> result = _operationWorkflowInteractor.GetCreateProjectAPI().CreateProject(new RestClient(), _operationWorkflowInteractor.GetAccessToken(), projectParams);
                if (result.Error != null)
                {
                    return new OperationFailedResultArgs() { StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_CREATE_PROJECT_FAILED, Message = result.Error, ShouldUpdateStatus = false };
                }

                _operationWorkflowInteractor.SetProjectID(result.Result.Data.Project.ProjectId);
                Log.Instance.Info("Project created: " + result.Result.Data.Project.ProjectId);
                return new OperationCompletedResultArgs()
                {
                    ShouldUpdateStatus = true,
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_CREATE_PROJECT_SUCCEEDED,
                    NextOperation = _nextOperation
                };
            }
            catch (Exception e)
            {
                Log.Instance.Error("Caught exception in CreateProjectOperation \n " + e);
                return new OperationFailedResultArgs() { StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_CREATE_PROJECT_FAILED, Message = e.Message, ShouldUpdateStatus = false };
            }
        }
    }
}
