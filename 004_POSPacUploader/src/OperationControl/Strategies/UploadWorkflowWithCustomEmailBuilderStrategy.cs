/*
 * Builds an upload workflow from options that already carry a notification email; through the "as"
 * cast, options of any other type are passed on as null.
 */
using POSPacUploader.CommandLineInputHandling;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.OperationWorkflows;

namespace POSPacUploader.OperationControl.Strategies
{
    class UploadWorkflowWithCustomEmailBuilderStrategy : IOperationWorkflowBuilderStrategy
    {
        public IOperationWorkflow ReturnOperationWorkflow(POSPacCmdLineOptions options)
        {
            return new UploadOperationWorkflow(options as UploadWorkflowWithCustomEmailCmdLineOptions);
        }
    }
}
