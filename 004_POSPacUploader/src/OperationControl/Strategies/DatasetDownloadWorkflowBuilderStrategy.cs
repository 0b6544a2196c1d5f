/*
 * Builds a dataset download workflow, casting the options with "as", so options of any other type
 * reach the workflow constructor as null.
 */
using POSPacUploader.CommandLineInputHandling;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.OperationWorkflows;

namespace POSPacUploader.OperationControl.Strategies
{
    class DatasetDownloadWorkflowBuilderStrategy : IOperationWorkflowBuilderStrategy
    {
        public IOperationWorkflow ReturnOperationWorkflow(POSPacCmdLineOptions options)
        {
            return new DatasetDownloadWorkflow(options as DatasetDownloadWorkflowCmdLineOptions);
        }
    }
}
