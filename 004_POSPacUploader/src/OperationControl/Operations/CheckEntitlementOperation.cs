/*
 * Asks the entitlement API, using the access token and project ID held by the interactor, whether
 * the project is entitled, and turns the answer into a result for the workflow. Success names a
 * signed-URL operation as the next step. An API error or any thrown exception becomes a failed
 * result with the entitlement-failed code. Every outcome that is not skipped asks for a project
 * status update.
 */
using POSPacUploader.EventArguments;
using POSPacUploader.Models;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.OperationWorkflows;
using POSPacUploader.Utils;
using System;
using POSPacUploader.OperationControl.Models;

namespace POSPacUploader.OperationControl.Operations
{
    public class CheckEntitlementOperation : BaseOperation
    {
        public CheckEntitlementOperation(OperationWorkflow context)
        {
            this._operationWorkflowStrategy = context._operationWorkflowStrategy;
            this._operationWorkflowInteractor = context._operationWorkflowInteractor;
        }

        public override OperationResultArgs Execute()
        {
            // Assigned before the skip check, so the field is set even when this operation is
            // skipped.
            _nextOperation = context => new GetSignedUrlOperation(context);

            if (CanSkipOperation(ApplicationUtils.getTypeAsString(this)))
                return GetOperationSkippedArgs();

            Log.Instance.Debug("Starting CheckEntitlement");
            Log.Instance.Info("Checking entitlement...");
            try
            {
                string accessToken = this._operationWorkflowInteractor.GetAccessToken();
                string proj_Id = this._operationWorkflowInteractor.GetProjectID();
                var apiResult = this._operationWorkflowInteractor.GetCheckEntitlementAPI().CheckEntitlement(new API.RestClient(), accessToken, proj_Id);
                // A null Error is the only success signal; the result payload is not inspected.
                if (apiResult.Error == null)
                {
                    return new OperationCompletedResultArgs()
                    {
                        ShouldUpdateStatus = true,
                        StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_ENTITLEMENT_CHECK_SUCCEEDED,
                        NextOperation = this._nextOperation
                    };
                }
                else
                {
                    // No next operation is given on failure, and the API's error text becomes the
                    // message.
                    return new OperationFailedResultArgs
                    {
                        Message = apiResult.Error,
                        StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_ENTITLEMENT_CHECK_FAILED,
                        ShouldUpdateStatus = true
                    };
                }
            }
            catch (Exception e)
            {
                return new OperationFailedResultArgs()
                {
                    Message = e.Message,
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_ENTITLEMENT_CHECK_FAILED,
                    ShouldUpdateStatus = true
                };
            }
        }
    }
}
