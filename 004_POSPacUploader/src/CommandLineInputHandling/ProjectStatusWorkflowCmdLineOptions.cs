/*
 * Project status options: -q project id is required, and -p download path falls back to
 * results.zip when left out.
 */
using CommandLine;

namespace POSPacUploader.CommandLineInputHandling
{
    public class ProjectStatusWorkflowCmdLineOptions : ProjectCmdLineOptions
    {
        [Option('q', HelpText = "Project ID to query", Required = true)]
        public string ProjectID { get; set; }

        [Option('p', HelpText = "Path to store downloaded ZIP file", Default = "results.zip")]
        public string DownloadPath { get; set; }
    }
}
