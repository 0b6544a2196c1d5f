/*
 * Runs a single version-printing operation with no repository, interactor or strategy set up.
 * Completion and cleanup do nothing. Both project status methods throw NotSupportedException, so
 * no status update can be performed through this workflow.
 */
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.Operations;
using System;

namespace POSPacUploader.OperationControl.OperationWorkflows
{
    public class PrintVersionOperationWorkflow : OperationWorkflow
    {
        public PrintVersionOperationWorkflow()
        {
            _currentContext = this;
            _initialOperation = (currentContext) =>
            {
                return new PrintVersionInfoOperation(currentContext);
            };
        }

        public override void OnWorkflowCompleted()
        {

        }

        public override void CleanUpWorkspace()
        {

        }

        public override void UpdateProjectStatus(Models.OperationStatusCode currentProjectStatus)
        {
            throw new System.NotSupportedException();
        }

        public override IOperation GetProjectStatusUpdateOperation()
        {
            throw new NotSupportedException();
        }
    }
}
