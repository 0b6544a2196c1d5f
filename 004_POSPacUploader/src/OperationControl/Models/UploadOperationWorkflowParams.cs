/*
 * Pairs the parsed upload command-line options, the custom-email variant, with a temporary
 * directory path.
 */
using POSPacUploader.CommandLineInputHandling;

namespace POSPacUploader.OperationControl.Models
{
    public class UploadOperationWorkflowParams
    {
        public UploadWorkflowWithCustomEmailCmdLineOptions CommandLineParams;

        public string TempDirectory;
    }
}
