/*
 * Declares the command-line switches for project operations on top of the shared POSPac options.
 * The CommandLine parser treats differently named SetName groups as mutually exclusive.
 */
using CommandLine;

namespace POSPacUploader.CommandLineInputHandling
{
    public class ProjectCmdLineOptions : POSPacCmdLineOptions
    {
        [Option('c', HelpText = "Client ID", Required = true, SetName = "ClientCredentials")]
        public string ClientID { get; set; }

        [Option('s', HelpText = "Client Secret", Required = true, SetName = "ClientCredentials")]
        public string ClientSecret { get; set; }

        /// <summary>
        /// The token set is the alternative to supplying -c and -s together, and -o falls back to
        /// the default output folder.
        /// </summary>
        [Option('t', HelpText = "token", Required = true, SetName = "token")]
        public string Token { get; set; }

        [Option('o', HelpText = "Output JSON folder path", Default = ApplicationConstants.DEFAULT_OUTPUT_FOLDER)]
        public string OutputFolderPath { get; set; }
    }
}
