/*
 * Builds a project status workflow; through the "as" cast, options of any other type than
 * ProjectStatusWorkflowCmdLineOptions become null.
 */
using POSPacUploader.CommandLineInputHandling;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.OperationWorkflows;

namespace POSPacUploader.OperationControl.Strategies
{
    class ProjectStatusWorkflowBuilderStrategy : IOperationWorkflowBuilderStrategy
    {
        public IOperationWorkflow ReturnOperationWorkflow(POSPacCmdLineOptions options)
        {
            return new ProjectStatusOperationWorkflow(options as ProjectStatusWorkflowCmdLineOptions);
        }
    }
}
