/*
 * Lifecycle of a multi-step workflow: begin, prepare a temporary directory, react as each
 * operation completes, is skipped or fails, update project status, and clean up the workspace.
 */
using POSPacUploader.EventArguments;
using POSPacUploader.OperationControl.Models;

namespace POSPacUploader.OperationControl.Interfaces
{
    public interface IOperationWorkflow
    {
        void BeginWorkflow();
        void InitializeTempDirectory();
        void OnWorkflowCompleted();
        void OnWorkflowFailed(OperationFailedResultArgs args);
        void CleanUpWorkspace();
        void OnOperationCompleted(OperationCompletedResultArgs args);
        void OnOperationSkipped(OperationSkippedResultArgs args);
        void OnOperationFailed(OperationFailedResultArgs args);
        void UpdateProjectStatus(OperationStatusCode currentProjectStatus);
        IOperation GetProjectStatusUpdateOperation();
    }
}
