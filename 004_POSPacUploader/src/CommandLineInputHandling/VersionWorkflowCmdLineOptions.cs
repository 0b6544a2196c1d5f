/*
 * Version options, which parse only when -v or --version is given. The handler tries this type
 * first.
 */
using CommandLine;

namespace POSPacUploader.CommandLineInputHandling
{
    public class VersionWorkflowCmdLineOptions : POSPacCmdLineOptions
    {
        [Option('v', "version", HelpText = "Version Info", Required = true)]
        public bool Version { get; set; }
    }
}
