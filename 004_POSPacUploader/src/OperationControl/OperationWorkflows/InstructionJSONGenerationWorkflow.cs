/*
 * Drives generation of an instruction JSON from a POSBat file. It checks that a POSBat path was
 * given, hands the options and the base temp directory to a repository behind the interactor, and
 * starts the chain with a POSBat parse operation. When the run finishes it logs the path the
 * interactor reports for the generated JSON. Workspace cleanup and project status updates do
 * nothing here.
 */
using POSPacUploader.CommandLineInputHandling;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.Operations;
using POSPacUploader.OperationControl.Repositories;
using POSPacUploader.OperationControl.Strategies;
using System;
using System.IO;

namespace POSPacUploader.OperationControl.OperationWorkflows
{
    public class InstructionJSONGenerationWorkflow : OperationWorkflow
    {
        public InstructionJSONGenerationWorkflow(InstructionJSONGenerationWorkflowCmdLineOptions workflowOptions)
        {
            // Fails fast, before any repository or strategy is built, when no POSBat path is
            // supplied; an empty string counts as missing.
            if (string.IsNullOrEmpty(workflowOptions.POSBatFilePath))
                throw new ArgumentNullException("Project Posbat path is null");

            Models.InstructionJSONGenerationWorkflowParams workflowParams = new Models.InstructionJSONGenerationWorkflowParams
            {
                CommandLineParams = workflowOptions,
                TempDirectory = _tempDirectory
            };

            _operationWorkflowInteractor = new OperationWorkflowInteractor();
            _operationWorkflowInteractor.SetRepository(new InstructionJSONOperationWorkflowRepository(workflowParams));
            _operationWorkflowStrategy = new InstructionJSONGenerationWorkflowStrategy();
            _currentContext = this;
            _initialOperation = context => new PosbatParseOperation(context);
        }

        public override void InitializeTempDirectory()
        {
            if (!Directory.Exists(_tempDirectory))
            {
                Directory.CreateDirectory(_tempDirectory);
            }
        }

        public override void OnWorkflowCompleted()
        {
            base.OnWorkflowCompleted();
            Log.Instance.Info("Done. Instruction JSON filename" + this._operationWorkflowInteractor.GetInstructionJsonPath());

        }

        /// <summary>
        /// The temp directory created by InitializeTempDirectory is left in place after the run.
        /// </summary>
        public override void CleanUpWorkspace()
        {
        }

        public override void UpdateProjectStatus(Models.OperationStatusCode currentProjectStatus)
        {
            return;
        }

        public override IOperation GetProjectStatusUpdateOperation()
        {
            return null;
        }

    }
}
