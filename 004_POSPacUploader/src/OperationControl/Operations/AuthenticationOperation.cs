/*
 * Obtains an access token for the running workflow and hands control to that workflow's next step.
 * The constructor copies the strategy and interactor from the workflow and picks the follow-up
 * operation from the workflow's class name. Execute sends the client ID and secret as a
 * client-credentials request and stores the returned token and expiry on the shared interactor for
 * later operations. It then returns a completed or failed result.
 */
using POSPacUploader.EventArguments;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.Models;
using POSPacUploader.Models.ResultObjects;
using POSPacUploader.API;
using POSPacUploader.API.Models.APIRequestObjects;
using System;
using System.Collections.Generic;
using POSPacUploader.Utils;

namespace POSPacUploader.OperationControl.Operations
{
    public class AuthenticationOperation: BaseOperation
    {
        /// <summary>
        /// Kept so Execute can compare the workflow's class name when deciding ShouldUpdateStatus.
        /// </summary>
        protected OperationWorkflow _currentWorkflow;

        public AuthenticationOperation(OperationWorkflow context) {
            _operationWorkflowStrategy = context._operationWorkflowStrategy;
            _operationWorkflowInteractor = context._operationWorkflowInteractor;
            _currentWorkflow = context;
            // Chosen at construction, so a skipped authentication still passes the right follow-up
            // operation on.
            _nextOperation = getNextOperationBasedOnWorkflow();
        }

        public override OperationResultArgs Execute() {
            if (CanSkipOperation(ApplicationUtils.getTypeAsString(this))) {
                return GetOperationSkippedArgs();
            }

            Log.Instance.Debug("Starting AuthenticationOperation");
            Log.Instance.Info("Authenticating...");
            try
            {
                APIResult<AuthenticationResult> result = _operationWorkflowInteractor.GetAuthenticationAPI().RequestToken(new RestClient(), GetAPIInputParams());
                // An API-reported error ends this step without a status update and without storing
                // a token.
                if (result.Error != null) {
                    return new OperationFailedResultArgs { StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_AUTHENTICATION_FAILED, Message = result.Error, ShouldUpdateStatus = false } ;
                }

                _operationWorkflowInteractor.SetAccessToken(result.Result.AccessToken);
                _operationWorkflowInteractor.SetExpirationTime(result.Result.ExpiresIn);
                
                // Only the upload workflow reports authentication success as a status update; the
                // other workflows authenticate without one.
                return new OperationCompletedResultArgs {
                    ShouldUpdateStatus = _currentWorkflow.GetType().Name.ToString() == UPLOAD_OPERATION_WORKFLOW,
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_AUTHENTICATION_SUCCEEDED,
                    NextOperation = _nextOperation
                };
            }
            catch (Exception e) {
                Log.Instance.Error("Caught exception in AuthenticationOperation \n " + e);
                return new OperationFailedResultArgs { StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_AUTHENTICATION_FAILED, Message = e.Message, ShouldUpdateStatus = false };
            }            
        }

        /// <summary>
        /// Maps workflow class names to factories for the next operation; both the project-status
        /// and dataset-download workflows continue with a project status query.
        /// </summary>
        private Func<OperationWorkflow, IOperation> getNextOperationBasedOnWorkflow()
        {
            var operaionWorkflows = new Dictionary<string, Func<OperationWorkflow, IOperation>>
            {
                { UPLOAD_OPERATION_WORKFLOW, (context) => { return new CreateProjectOperation(context); }},
                { PROJECT_STATUS_OPERATION_WORKFLOW, (context) => { return new QueryProjectStatusOperation(context); }},
                { INPUT_OUTPUT_DATASET_DOWNLOAD_OPERATION_WORKFLOW, (context) => { return new QueryProjectStatusOperation(context); }},
            };

            var operation_name = _currentWorkflow.GetType().Name.ToString();
            // A workflow whose class name is not a key, such as the instruction JSON generation
            // workflow, makes the indexer throw KeyNotFoundException inside the constructor.
            return operaionWorkflows[operation_name];
        }

        private AuthenticationRequestParams GetAPIInputParams() {
            var authRequestParams = new AuthenticationRequestParams {
                GrantType = "client_credentials",
                ClientId = _operationWorkflowInteractor.GetClientID(),
                ClientSecret = _operationWorkflowInteractor.GetClientSecret()
            };

            return authRequestParams;
        }
    }
}
