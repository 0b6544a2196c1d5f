/*
 * Builds an instruction JSON generation workflow; because of the "as" cast, options of any other
 * type are passed to its constructor as null.
 */
using POSPacUploader.CommandLineInputHandling;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.OperationWorkflows;

namespace POSPacUploader.OperationControl.Strategies
{
    class InstructionJSONGenerationWorkflowBuilderStrategy : IOperationWorkflowBuilderStrategy
    {
        public IOperationWorkflow ReturnOperationWorkflow(POSPacCmdLineOptions options)
        {
            return new InstructionJSONGenerationWorkflow(options as InstructionJSONGenerationWorkflowCmdLineOptions);
        }
    }
}
