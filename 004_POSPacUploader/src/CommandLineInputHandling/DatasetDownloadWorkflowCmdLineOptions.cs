/*
 * Dataset download options: client id (-c), secret (-s) and project id (-d) are required, while a
 * token (-t) and the -w switch are optional. The handler tries this type last.
 */
using CommandLine;

namespace POSPacUploader.CommandLineInputHandling
{
    public class DatasetDownloadWorkflowCmdLineOptions : POSPacCmdLineOptions
    {
        [Option('c', HelpText = "Client Id", Required = true)]
        public string ClientID { get; set; }

        [Option('s', HelpText = "Client Secret", Required = true)]
        public string ClientSecret { get; set; }

        [Option('t', HelpText = "Access Token", Required = false)]
        public string Token { get; set; }

        [Option('d', HelpText = "Project ID", Required = true)]
        public string ProjectId { get; set; }

        [Option('w', HelpText = "Include Output Dataset (true/false)", Required = false)]
        public bool IncludeOutput { get; set; }
    }
}
