using POSPacUploader.EventArguments;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.Utils;
using System;
using System.IO;

namespace POSPacUploader.OperationControl.Operations
{
    /// <summary>
    /// Builds the instruction JSON of the parsed posbat and writes it to the workflow's instruction JSON path.
    /// </summary>
    public class InstructionJsonBuildOperation : BaseOperation
    {
        public InstructionJsonBuildOperation(OperationWorkflow context)
        {
            _operationWorkflowStrategy = context._operationWorkflowStrategy;
            _operationWorkflowInteractor = context._operationWorkflowInteractor;
        }

        public override OperationResultArgs Execute()
        {
            if (CanSkipOperation(ApplicationUtils.getTypeAsString(this)))
                return GetOperationSkippedArgs();

            Log.Instance.Debug("Starting InstructionJsonBuildOperation");
            Log.Instance.Info("Building instruction JSON...");
            try
            {
                string instructionJson = new JsonBuilder().GenerateInstructionJson(_operationWorkflowInteractor.GetPosbat(), _operationWorkflowInteractor.GetPOSBatPath());
                File.WriteAllText(_operationWorkflowInteractor.GetInstructionJsonPath(), instructionJson);
                return new OperationCompletedResultArgs()
                {
                    ShouldUpdateStatus = true,
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_JSON_BUILD_SUCCEEDED,
                    NextOperation = _nextOperation
                };
            }
            catch (Exception e)
            {
                Log.Instance.Error("Caught exception in InstructionJsonBuildOperation \n " + e);
                return new OperationFailedResultArgs() { StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_JSON_BUILD_FAILED, Message = e.Message, ShouldUpdateStatus = true };
            }
        }
    }
}
