/*
 * Upload options inherited by both email variants. Only -u is required at this level, so which
 * subclass parses depends on how -e is given.
 */
using CommandLine;

namespace POSPacUploader.CommandLineInputHandling
{
    public class UploadWorkflowCmdLineOptions : ProjectCmdLineOptions
    {
        [Option('b', HelpText = "POSBat file path", Required = false)]
        public string POSBatFilePath { get; set; }

        [Option('u', HelpText = "User meta info", Required = true)]
        public string UserMetaInfo { get; set; }

        /// <summary>
        /// This option has no short letter, so it can only be passed as --pid.
        /// </summary>
        [Option("pid", HelpText = "Project ID", Required = false)]
        public string ProjectId { get; set; }

        [Option('z', HelpText = "Zip file location", Required = false)]
        public string ZipFilePath { get; set; }

        [Option('j', HelpText = "Project JSON Path", Required = false)]
        public string JsonFilePath { get; set; }

        /// <summary>
        /// Stays 0 when -m is left out, because an int property defaults to zero. This type does
        /// not check the minimum of 5 named in the help text.
        /// </summary>
        [Option('m', HelpText = "File size limit for multipart upload in MB (Min - 5)", Required = false)]
        public int FileSizeForMultipartInMb { get; set; }
        [Option('r', HelpText = "Clear input dataset (true/false)", Required = false)]
        public bool ClearInputDataset { get; set; }
    }
}
