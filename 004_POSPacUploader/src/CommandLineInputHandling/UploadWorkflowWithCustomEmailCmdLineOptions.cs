/*
 * Upload variant where -e takes an email address as its value, so a bare -e with no value does not
 * parse here.
 */
using CommandLine;

namespace POSPacUploader.CommandLineInputHandling
{
    public class UploadWorkflowWithCustomEmailCmdLineOptions : UploadWorkflowCmdLineOptions
    {
        [Option('e', HelpText = "Project Notification Email")]
        public string NotificationEmail { get; set; }
    }
}
