using POSPacUploader.EventArguments;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace POSPacUploader.OperationControl.Operations
{
    /// <summary>
    /// Checks that the input files the parsed posbat refers to exist before anything is built or uploaded.
    /// </summary>
    public class QAQCOperation : BaseOperation
    {
        public QAQCOperation(OperationWorkflow context)
        {
            _operationWorkflowStrategy = context._operationWorkflowStrategy;
            _operationWorkflowInteractor = context._operationWorkflowInteractor;
            var operationWorkflows = new Dictionary<string, Func<OperationWorkflow, IOperation>>
            {
                { UPLOAD_OPERATION_WORKFLOW, (workflow) => { return new PositionFileParseOperation(workflow); }},
                { INSTRUCTION_JSON_GENERATION_WORKFLOW, (workflow) => { return new InstructionJsonBuildOperation(workflow); }},
            };
            _nextOperation = operationWorkflows[context.GetType().Name];
        }

        public override OperationResultArgs Execute()
        {
            if (CanSkipOperation(ApplicationUtils.getTypeAsString(this)))
                return GetOperationSkippedArgs();

            Log.Instance.Debug("Starting QAQCOperation");
            Log.Instance.Info("Checking input files...");
            try
            {
                Extract extract = _operationWorkflowInteractor.GetPosbat().POSBatch.Project.Extract;
                var inputFiles = new List<string> { extract?.FirstPosFile, extract?.LastPosFile };
                inputFiles.AddRange(_operationWorkflowInteractor.GetBaseFilesPath() ?? new string[0]);
                inputFiles.AddRange(_operationWorkflowInteractor.GetPhotoIdFilesPath() ?? new string[0]);
                inputFiles.AddRange(_operationWorkflowInteractor.GetLidarFilesPath() ?? new string[0]);
                inputFiles.AddRange(_operationWorkflowInteractor.GetCustomFilesPath() ?? new string[0]);

                string[] missingFiles = inputFiles.Where(file => file != null && !File.Exists(file)).Distinct().ToArray();
                if (missingFiles.Length > 0)
                {
                    return new OperationFailedResultArgs()
                    {
                        StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_QAQC_CHECK_FAILED,
                        Message = "Input files not found: " + string.Join(", ", missingFiles),
                        ShouldUpdateStatus = true
                    };
                }

                return new OperationCompletedResultArgs()
                {
                    ShouldUpdateStatus = true,
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_QAQC_CHECK_SUCCEEDED,
                    NextOperation = _nextOperation
                };
            }
            catch (Exception e)
            {
                Log.Instance.Error("Caught exception in QAQCOperation \n " + e);
                return new OperationFailedResultArgs() { StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_QAQC_CHECK_FAILED, Message = e.Message, ShouldUpdateStatus = true };
            }
        }
    }
}
