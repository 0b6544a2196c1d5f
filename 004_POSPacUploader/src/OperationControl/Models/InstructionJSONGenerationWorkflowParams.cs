/*
 * Holds the parsed instruction-JSON-generation command-line options together with a temporary
 * directory path as one parameter object.
 */
using POSPacUploader.CommandLineInputHandling;

namespace POSPacUploader.OperationControl.Models
{
    public class InstructionJSONGenerationWorkflowParams
    {
        public InstructionJSONGenerationWorkflowCmdLineOptions CommandLineParams;

        public string TempDirectory;
    }
}
