/*
 * Declares the option set that the CommandLine library fills from the program's arguments, with
 * one property per short and long flag. None of the options is marked Required, so parsing accepts
 * any subset. Unset string options stay null, except -o and -e, which default to sentinel names
 * from ApplicationConstants; booleans default to false. The parsed object is what the workflow
 * builder receives, so downstream code can test only a property's value, not whether the flag was
 * typed.
 */
using CommandLine;
using System;

namespace POSPacUploader.CommandLineInputHandling
{
    public class POSPacCmdLineOptions
    {
        /// <summary>
        /// This is a bare switch: passing -v or --version sets it true, with no value following.
        /// </summary>
        [Option('v', "version", Required = false, DefaultValue = false, HelpText = "Prints version with metadata information")]
        public bool Version { get; set; }

        // Mandatory parameters
        [Option('c', "clientId", Required = false, DefaultValue = null, HelpText = "Client ID for authentication")]
        public string ClientID { get; set; }

        [Option('s', "clientSecret", Required = false, DefaultValue = null, HelpText = "Client Secret for authentication")]
        public string ClientSecret { get; set; }

        // Optional parameters
        [Option('b', "path", Required = false, DefaultValue = null, HelpText = "POSBAT file path for processing")]
        public string PosbatFilePath { get; set; }

        /// <summary>
        /// The default is a sentinel name rather than null, so a null check never detects a missing
        /// -o.
        /// </summary>
        [Option('o', "out", Required = false, DefaultValue = ApplicationConstants.DEFAULT_OUTPUT_FOLDER, HelpText = "Output dataset folder path")]
        public string OutputFilePath { get; set; }

        /// <summary>
        /// This uses the same sentinel approach as -o: an absent -e leaves
        /// ApplicationConstants.DEFAULT_CLIENT_EMAIL here.
        /// </summary>
        [Option('e', "notifyemail", Required = false, DefaultValue = ApplicationConstants.DEFAULT_CLIENT_EMAIL, HelpText = "Notification email to be sent out after project completion")]
        public string NotificationEmail { get; set; }

        [Option('q', "projectId", Required = false, DefaultValue = null, HelpText = "Project ID for querying project status or to download project dataset")]
        public string ProjectID { get; set; }

        [Option('p', "downloadPath", Required = false, DefaultValue = null, HelpText = "Dataset download path after project completion")]
        public string DatasetDownloadPath { get; set; }

        /// <summary>
        /// This is a switch with no argument; it takes no file path of its own.
        /// </summary>
        [Option('i', "instructionsFile", Required = false, DefaultValue = false, HelpText = "Input instruction(json) file building for project processing")]
        public bool BuildInstructionFile { get; set; }

        /// <summary>
        /// Flag to use fast pos 3 for the posbat
        /// </summary>
        [Option('u', "usefastpos3", Required = false, DefaultValue = false, HelpText = "Use fast pos 3 for posbat")]
        public bool UseFastPos3 { get; set; }
        /// <summary>
        /// Flag to turn off the console logging
        /// </summary>
        [Option('z', "quiet", Required = false, DefaultValue = false, HelpText = "Quiet Mode which turns off the console logging")]
        public bool QuietMode { get; set; }

    }
}
