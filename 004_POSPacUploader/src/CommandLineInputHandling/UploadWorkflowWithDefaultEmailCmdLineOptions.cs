/*
 * Upload variant where -e is a bare switch that is true when present and false when absent.
 */
using CommandLine;

namespace POSPacUploader.CommandLineInputHandling
{
    public class UploadWorkflowWithDefaultEmailCmdLineOptions : UploadWorkflowCmdLineOptions
    {
        [Option('e', HelpText = "Is Email Required")]
        public bool ShouldSendEmail { get; set; }
    }
}
