/*
 * Base type shared by every workflow option type, so --quiet is accepted everywhere.
 */
using CommandLine;

namespace POSPacUploader.CommandLineInputHandling
{
    public class POSPacCmdLineOptions
    {
        [Option("quiet", HelpText = "Verbose Off")]
        public bool QuietMode { get; set; }
    }
}
