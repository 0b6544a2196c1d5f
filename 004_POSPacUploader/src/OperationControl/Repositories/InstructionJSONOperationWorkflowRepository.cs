/*
 * Seeds the repository for instruction-JSON generation with the POS batch path, quiet flag and
 * temp directory, plus a new ProjectFeatureMapper; credentials and project id stay unset.
 */
using POSPacUploader.OperationControl.Models;
using POSPacUploader.OperationControl.OperationUtils;

namespace POSPacUploader.OperationControl.Repositories
{
    public class InstructionJSONOperationWorkflowRepository : OperationWorkflowRepository
    {
        public InstructionJSONOperationWorkflowRepository(InstructionJSONGenerationWorkflowParams workflowParams) : base()
        {
            _posBatFilePath = workflowParams.CommandLineParams.POSBatFilePath;
            _quietMode = workflowParams.CommandLineParams.QuietMode;
            _tempDirectory = workflowParams.TempDirectory;
            _projectFeatureMapper = new ProjectFeatureMapper();
        }
    }
}
