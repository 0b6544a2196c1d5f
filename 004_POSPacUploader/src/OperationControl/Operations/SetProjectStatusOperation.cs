/*
 * Reports the workflow's current project status to the service through the set-project-status API,
 * using the project ID and access token held by the shared workflow interactor. Every outcome,
 * whether success, API error or exception, is returned as result arguments with ShouldUpdateStatus
 * false, so this step does not itself ask for another status update. No next operation is set on
 * any path.
 */
using POSPacUploader.API;
using POSPacUploader.API.Models.APIRequestObjects;
using POSPacUploader.EventArguments;
using POSPacUploader.Models;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.Utils;
using System;

namespace POSPacUploader.OperationControl.Operations
{
    public class SetProjectStatusOperation : BaseOperation
    {
        /// <summary>
        /// Takes only the interactor from the workflow, not the strategy, and Execute makes no skip
        /// check.
        /// </summary>
        public SetProjectStatusOperation(OperationWorkflow context)
        {
            _operationWorkflowInteractor = context._operationWorkflowInteractor;
        }

        public override OperationResultArgs Execute()
        {
            try
            {
                string projectStatus = _operationWorkflowInteractor.GetProjectStatus().ToString();
                string projectId = _operationWorkflowInteractor.GetProjectID();
                string token = _operationWorkflowInteractor.GetAccessToken();

                // Only a null ID is refused. An empty string, like an unchecked token, goes on to
                // the API call.
                if (projectId == null)
                {
                    return new OperationFailedResultArgs()
                    {
                        Message = "Project ID cannot be NULL",
                        StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_SET_PROJECT_STATUS_FAILED,
                        ShouldUpdateStatus = false
                    };
                }

                SetProjectStatusRequestParams requestParams = new SetProjectStatusRequestParams();
                // The status name is sent with its prefix stripped, so for example
                // OPERATION_STATUS_CODE_UPLOAD_SUCCEEDED becomes UPLOAD_SUCCEEDED.
                requestParams.Status = projectStatus.Replace("OPERATION_STATUS_CODE_", "");

                APIResult<API.Models.APIResultObjects.SetProjectStatusResult> setStatusResult =
                    _operationWorkflowInteractor.GetSetProjectStatusAPI().SetProjectStatus(new RestClient(), token, projectId, requestParams);

                // A null Error is the only success test; the result body is not inspected.
                if (setStatusResult.Error == null)
                {
                    return new OperationCompletedResultArgs()
                    {
                        ShouldUpdateStatus = false,
                        StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_SET_PROJECT_STATUS_SUCCEEDED
                    };
                }
                else
                {
                    return new OperationFailedResultArgs()
                    {
                        Message = setStatusResult.Error,
                        StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_SET_PROJECT_STATUS_FAILED,
                        ShouldUpdateStatus = false
                    };
                }
            }
            catch (Exception e)
            {
                return new OperationFailedResultArgs()
                {
                    Message = e.Message,
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_SET_PROJECT_STATUS_FAILED,
                    ShouldUpdateStatus = false
                };
            }
        }
    }
}
