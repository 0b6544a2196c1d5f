/*
 * Runs one create-dataset step. It reads an access token and project ID from the injected
 * protocol, sends a request through the API object that protocol supplies, and reports back only
 * by raising events. A null Error on the result counts as success. An error string or any thrown
 * exception becomes a failure event, and both outcomes set ShouldUpdateStatus. Handlers must be
 * attached before Execute, because events with no subscribers are simply skipped.
 */
using System;
using POSPacUploader.API;
using POSPacUploader.API.Interfaces;
using POSPacUploader.EventArguments;
using POSPacUploader.Models;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.OperationControl.Operations;

namespace POSPacUploader
{
    public class CreateDatasetOperation : BaseOperation
    {
        /// <summary>
        /// Bundles the token and project-ID providers from BaseOperation with a factory for the
        /// dataset API, so a single object supplies every input Execute needs.
        /// </summary>
        public interface ICreateDatasetProtocol : BaseOperation.IProjectAPIProtocol, BaseOperation.IProjectIDProtocol
        {
            ICreateDatasetAPI GetCreateDatasetAPI();
        }

        private ICreateDatasetProtocol _createDatasetProtocol;

        public event EventHandler<OperationFailedResultArgs> OnOperationFailed;
        public event EventHandler<OperationCompletedResultArgs> OnOperationCompleted;

        /// <summary>
        /// Rejects a null protocol at construction, so Execute never has to check it.
        /// </summary>
        public CreateDatasetOperation(ICreateDatasetProtocol createDatasetProtocol)
        {
            if (createDatasetProtocol == null)
            {
                throw new ArgumentNullException("ICreateDatasetProtocol is null");
            }

            _createDatasetProtocol = createDatasetProtocol;
        }

        public void Execute()
        {
            try
            {
                string accessToken = _createDatasetProtocol.GetAccessToken();
                string projectId = _createDatasetProtocol.GetProjectID();

                CreateDatasetRequestParams requestParams = new CreateDatasetRequestParams
                {
                    ProjectId = projectId
                };

                // A fresh RestClient is built for each call and handed to the API rather than held
                // by the operation.
                APIResult<CreateDatasetResult> result = _createDatasetProtocol.GetCreateDatasetAPI().CreateDataset(new RestClient(), accessToken, requestParams);

                // Only Error decides the outcome; a null result would throw here and be reported
                // through the catch below.
                if (result.Error == null)
                {
                    OnOperationCompleted?.Invoke(this, new OperationCompletedResultArgs
                    {
                        ShouldUpdateStatus = true,
                        StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_CREATE_DATASET_SUCCEEDED
                    });
                }
                else
                {
                    OnOperationFailed?.Invoke(this, new OperationFailedResultArgs
                    {
                        Message = result.Error,
                        StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_CREATE_DATASET_FAILED,
                        ShouldUpdateStatus = true
                    });
                }
            }
            catch (Exception ex)
            {
                // This also catches exceptions thrown by OnOperationCompleted subscribers, so in
                // that case a failure event follows the completion event already raised.
                OnOperationFailed?.Invoke(this, new OperationFailedResultArgs
                {
                    Message = ex.Message,
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_CREATE_DATASET_FAILED,
                    ShouldUpdateStatus = true
                });
            }
        }
    }
}
