using POSPacUploader.OperationControl.Models;
using POSPacUploader.OperationControl.OperationUtils;

namespace POSPacUploader.OperationControl.Repositaries
{
    public class InstructionJSONOperationWorkflowRepositary : OperationWorkflowRepositary
    {
        public InstructionJSONOperationWorkflowRepositary(InstructionJSONGenerationWorkflowParams workflowParams) : base()
        {
            _posBatFilePath = workflowParams.CommandLineParams.POSBatFilePath;
            _quietMode = workflowParams.CommandLineParams.QuietMode;
            _tempDirectory = workflowParams.TempDirectory;
            _projectFeatureMapper = new ProjectFeatureMapper();
        }
    }
}
