/*
 * Sends the project's processing mode, GNSS mode and data type, read from the workflow's feature
 * mapper, to the update-project-feature API along with the project ID and access token. A dynamic
 * model is added only for data types containing APX. On success the workflow moves on to
 * CheckEntitlementOperation. An API error or an exception returns UPDATE_PROJECT_FEATURE_FAILED,
 * and the skip check may bypass the step entirely.
 */
using System;
using POSPacUploader.API;
using POSPacUploader.API.Models.APIRequestObjects;
using POSPacUploader.EventArguments;
using POSPacUploader.Models;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.Utils;
using POSPacUploader.OperationControl.Interfaces;

namespace POSPacUploader.OperationControl.Operations
{
    public class UpdateProjectFeatureOperation : BaseOperation
    {
        public UpdateProjectFeatureOperation(OperationWorkflow context)
        {
            _operationWorkflowStrategy = context._operationWorkflowStrategy;
            _operationWorkflowInteractor = context._operationWorkflowInteractor;
        }

        public override OperationResultArgs Execute()
        {
            // CheckEntitlementOperation follows only on the completed path below; failure results
            // carry no next operation.
            _nextOperation = (context) => { return new CheckEntitlementOperation(context); };

            if (CanSkipOperation(ApplicationUtils.getTypeAsString(this)))
                return GetOperationSkippedArgs();

            try
            {
                Log.Instance.Debug("Starting UpdateProjectFeatureOperation");
                Log.Instance.Info("Updating project features...");

                IProjectFeatureMapper projectFeatureMapper = _operationWorkflowInteractor.GetProjectFeatureMapper();
                // The project ID is not checked here, so a null ID is placed into the request
                // unchanged.
                UpdateProjectFeatureRequestParams requestParams = new UpdateProjectFeatureRequestParams()
                {
                    ProjectId = _operationWorkflowInteractor.GetProjectID(),
                    FeatureList = new UpdateProjectFeatureList()
                    {
                        ProcessingMode = projectFeatureMapper.GetProcessingMode(),
                        GNSSMode = projectFeatureMapper.GetGNSSMode(),
                        DataType = projectFeatureMapper.GetDataType()
                    }
                };

                // The APX test upper-cases the data type and matches anywhere in it, so a value
                // such as apx_data qualifies. GetDynamicModel is called twice, once for the null
                // check and once for the value.
                if (requestParams.FeatureList.DataType != null && requestParams.FeatureList.DataType.ToUpper().Contains("APX") && projectFeatureMapper.GetDynamicModel() != null)
                {
                    requestParams.FeatureList.DynamicModel = projectFeatureMapper.GetDynamicModel();
                }

                APIResult<API.Models.APIResultObjects.UpdateProjectFeatureResult> result = _operationWorkflowInteractor.GetUpdateProjectFeatureAPI().UpdateProjectFeature(new RestClient(), _operationWorkflowInteractor.GetAccessToken(), requestParams);

                // Any non-null Error, even an empty string, counts as failure.
                if (result.Error != null)
                {
                    return new OperationFailedResultArgs()
                    {
                        Message = result.Error,
                        StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_UPDATE_PROJECT_FEATURE_FAILED,
                        ShouldUpdateStatus = true
                    };
                }
                return new OperationCompletedResultArgs()
                {
                    ShouldUpdateStatus = true,
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_UPDATE_PROJECT_FEATURE_SUCCEEDED,
                    NextOperation = _nextOperation
                };

            }
            catch (Exception e)
            {
                // Exceptions, including a null feature mapper from the interactor, end here and
                // report the exception message.
                return new OperationFailedResultArgs()
                {
                    Message = e.Message,
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_UPDATE_PROJECT_FEATURE_FAILED,
                    ShouldUpdateStatus = true
                };
            }
        }
    }
}
