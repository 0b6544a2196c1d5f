/*
 * Instruction JSON options, which parse only when both the -i switch and a -b POSBat path are
 * present.
 */
using CommandLine;

namespace POSPacUploader.CommandLineInputHandling
{
    public class InstructionJSONGenerationWorkflowCmdLineOptions : POSPacCmdLineOptions
    {
        [Option('i',  HelpText = "InstructionJSONOption", Required = true)]
        public bool InstructionJSONOption { get; set; }

        [Option('b', HelpText = "POSBat file path", Required = true)]
        public string POSBatFilePath { get; set; }
    }
}
