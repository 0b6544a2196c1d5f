/*
 * Sends the project's metadata to the UpdateProject API as one step of the operation workflow and
 * names UpdateProjectFeatureOperation as the step that follows. Execute gathers the access token,
 * project ID, both modes, posbatch fields and the parsed position file result from the shared
 * workflow interactor. It builds a CreateProjectRequestParams from these values. It then maps the
 * API result, or any exception, to a completed or failed result.
 */
using POSPacUploader.API;
using POSPacUploader.API.Models.APIRequestObjects;
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.EventArguments;
using POSPacUploader.Models;
using POSPacUploader.OperationControl;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.OperationControl.Operations;
using POSPacUploader.Utils;
using System;

namespace POSPacUploader
{

    /*
       This operation is used to update the project details. This includes
       1. Project Name
       2. Processing Mode
       3. GNSS Mode '
       Project name is fetched from the posbatch file while the processing mode and GNSS mode are fetched from the local configuration .ini file
       After all the calculations are done the project details are then updated through the UpdateProject API
    */
    public class UpdateProjectOperation : BaseOperation
    {
        /// <summary>
        /// Takes the workflow's strategy and interactor, so this step reads the same shared state
        /// the workflow holds.
        /// </summary>
        public UpdateProjectOperation(OperationWorkflow context)
        {
            _operationWorkflowStrategy = context._operationWorkflowStrategy;
            _operationWorkflowInteractor = context._operationWorkflowInteractor;
        }

        public override OperationResultArgs Execute()
        {
            // Assigned before the skip check, so the follow-on step is already set whichever way
            // Execute returns.
            _nextOperation = (OperationWorkflow context) =>
            {
                return new UpdateProjectFeatureOperation(context);
            };

            if (CanSkipOperation(ApplicationUtils.getTypeAsString(this)))
            {
                return GetOperationSkippedArgs();
            }

            Log.Instance.Debug("Starting UpdateProjectOperation");
            Log.Instance.Info("Updating project details...");

            try
            {
                string accessToken = _operationWorkflowInteractor.GetAccessToken();
                string projectId = _operationWorkflowInteractor.GetProjectID();
                string processingMode = _operationWorkflowInteractor.GetProjectFeatureMapper().GetProcessingMode();
                string gnssMode = _operationWorkflowInteractor.GetProjectFeatureMapper().GetGNSSMode();
                var posbatData = _operationWorkflowInteractor.GetPosbat();
                var projectName = posbatData.POSBatch.Project.Name;
                var isCloudQC = posbatData.POSBatch.RunGnssQcOnly;
                // Extract-only applies only outside RTX mode. With RTX mode on, this is false
                // whatever IsExtractOnly reports.
                var isExtractOnly = !_operationWorkflowInteractor.IsRTXMode() && _operationWorkflowInteractor.IsExtractOnly();
                var positionfileParseResult = _operationWorkflowInteractor.GetPositionFileParseResult();

                // A null Project or Lidar makes the lifted comparison null > 0, which is false. So
                // IsLidarQc is true only for a non-empty Lidar array.
                Chargeables chargeables = new Chargeables()
                {
                    IsLidarQc = posbatData.POSBatch.Project?.Lidar?.Length > 0
                };
                // Every position file field is read with ?., so a null parse result leaves them
                // null. DgaasId becomes 0 when absent, and a non-numeric value makes int.Parse
                // throw into the catch below. MissionLocation is sent only when the parse result
                // has one.
                var updateProjectParams = new CreateProjectRequestParams(){
                            Name = projectName,
                            ImuType = positionfileParseResult?.IMUType,
                            DgaasId = positionfileParseResult?.DgaasId != null ? int.Parse(positionfileParseResult?.DgaasId) : 0,
                            Missiontime = positionfileParseResult?.MissionTime,
                            SerialNumber = positionfileParseResult?.SerialNumber,
                            ProductType = positionfileParseResult?.ProductType,
                            ProductModel = positionfileParseResult?.ProductModel,
                            ProcessingMode = processingMode,
                            ProcessingType = gnssMode,
                            isCloudQC = isCloudQC,
                            IsExtractOnly = isExtractOnly,
                            MissionLocation = positionfileParseResult?.MissionLocation == null? null: new API.Models.APIRequestObjects.MissionLocation()
                            {
                                Latitude = positionfileParseResult?.MissionLocation?.Latitude,
                                Longitude = positionfileParseResult?.MissionLocation?.Longitude,
                                Altitude = positionfileParseResult?.MissionLocation?.Altitude
                            },
                            Chargeables = chargeables
                        };
                APIResult<UpdateProjectResult> result = _operationWorkflowInteractor.GetUpdateProjectAPI().UpdateProject(new RestClient(), accessToken, projectId, updateProjectParams);

                // Only the success result carries NextOperation; the failure result leaves it
                // unset.
                if (result.Error == null)
                {
                    return new OperationCompletedResultArgs()
                    {
                        ShouldUpdateStatus = true,
                        StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_UPDATE_PROJECT_SUCCEEDED,
                        NextOperation = _nextOperation
                    };
                }

                return new OperationFailedResultArgs()
                {
                    Message = result.Error,
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_UPDATE_PROJECT_FAILED,
                    ShouldUpdateStatus = true
                };
            }
            catch (Exception error)
            {
                // Any exception from the steps above, such as a null posbatch section or a failed
                // parse, becomes a failed result. It carries the exception message and the same
                // status code as an API error.
                return new OperationFailedResultArgs()
                {
                    Message = error.Message,
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_UPDATE_PROJECT_FAILED,
                    ShouldUpdateStatus = true
                };
            }
        }
    }
}
