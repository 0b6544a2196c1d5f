/*
 * Supplies the state and helpers shared by the operations in a workflow chain: the skip strategy,
 * the interactor that holds data passed between operations, and the factory for the next
 * operation. Subclasses override Execute, call CanSkipOperation first, and return a skipped,
 * completed or failed result whose NextOperation factory builds the following operation from a
 * workflow.
 */
using POSPacUploader.EventArguments;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.OperationControl.Strategies;
using POSPacUploader.POSBatFileGeneration.Models;
using POSPacUploader.Utils.Interfaces;
using System;

namespace POSPacUploader.OperationControl.Operations
{
    public class BaseOperation : IOperation
    {
        // Workflow strategy is responsible for selecting the any alternative operations from current operation
        protected IOperationWorkflowStrategy _operationWorkflowStrategy;

        protected OperationWorkflowInteractor _operationWorkflowInteractor;

        // Determines if the current operation should continue to the next operation
        protected Func<OperationWorkflow, IOperation> _nextOperation;

        /// <summary>
        /// These strings are compared with the workflow's GetType().Name, so they must match the
        /// workflow class names exactly.
        /// </summary>
        protected const string UPLOAD_OPERATION_WORKFLOW = "UploadOperationWorkflow";
        protected const string PROJECT_STATUS_OPERATION_WORKFLOW = "ProjectStatusOperationWorkflow";
        protected const string INSTRUCTION_JSON_GENERATION_WORKFLOW = "InstructionJSONGenerationWorkflow";
        protected const string INPUT_OUTPUT_DATASET_DOWNLOAD_OPERATION_WORKFLOW = "DatasetDownloadWorkflow";

        public interface IProjectIDProtocol {
            string GetProjectID();
        }

        public interface IProjectAPIProtocol : IProjectIDProtocol {
            string GetAccessToken();
        }

        public interface IProjectCompressionProtocol {
            string GetCompressedArchiveFileName();
        }

        public interface IInstructionJsonProtocol {
            string GetInstructionJsonPath();
        }

        public interface IProjectUploadProtocol {
            string GetUploadParametersFilePath();
        }

        /// <summary>
        /// Without a strategy nothing is skipped.
        /// </summary>
        protected bool CanSkipOperation(string operationName)
        {
            return _operationWorkflowStrategy != null && _operationWorkflowStrategy.skipOperation(operationName);
        }

        public virtual OperationResultArgs Execute()
        {
            throw new NotImplementedException();
        }       

        /// <summary>
        /// _nextOperation must be set before this is called, otherwise the skipped result carries a
        /// null factory.
        /// </summary>
        public OperationSkippedResultArgs GetOperationSkippedArgs() {
            return new OperationSkippedResultArgs() { NextOperation = _nextOperation };
        }
    }
}
