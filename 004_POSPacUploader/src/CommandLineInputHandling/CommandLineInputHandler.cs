/*
 * Turns raw command-line arguments into a workflow options object by parsing them against several
 * option types in a fixed order and returning the first one that parses. A parser is built on each
 * call and kept in a field so the generic helper can use it. The order matters because several
 * types share flags. If nothing matches, the caller gets an exception instead of null.
 */
using CommandLine;


namespace POSPacUploader.CommandLineInputHandling
{
    public class CommandLineInputHandler
    {
        POSPacCmdLineOptions result;

        private Parser _parser;

        private const int ARGUMENT_COUNT_FOR_VERSION = 1;
        private const int ARGUMENT_COUNT_FOR_UPLOAD = 6;
        private const int ARGUMENT_COUNT_FOR_UPLOAD_WITH_OUTPUTFILE = 8;
        private const int ARGUMENT_COUNT_FOR_PROJECT_STATUS_QUERY = 8;
        private const int ARGUMENT_COUNT_FOR_COMPLETE_PROJECT_DETAILS_QUERY = 3;

        /// <summary>
        /// Tries, in order: version, instruction JSON, upload with an email string, upload with an
        /// email switch, project status, then dataset download. The string-email upload type comes
        /// first, so a "-e" with a value, or no "-e" at all, is taken by it.
        /// </summary>
        public POSPacCmdLineOptions ValidateInputArgs(string[] args)
        {
            // EnableDashDash makes a lone "--" end option parsing, so any tokens after it are read
            // as plain values.
            _parser = new Parser(settings => settings.EnableDashDash = true);

            // An empty array tries no option type and falls straight through to the exception.
            if (args.Length > 0)
            {
                if ((result = ValidateInputArgsAgainstOptionsType<VersionWorkflowCmdLineOptions>(args)) != null)
                {
                    return result;
                }

                if((result = ValidateInputArgsAgainstOptionsType<InstructionJSONGenerationWorkflowCmdLineOptions>(args)) != null)
                {
                    return result;
                }

                if ((result = ValidateInputArgsAgainstOptionsType<UploadWorkflowWithCustomEmailCmdLineOptions>(args)) != null)
                {
                    return result;
                }

                if ((result = ValidateInputArgsAgainstOptionsType<UploadWorkflowWithDefaultEmailCmdLineOptions>(args)) != null)
                {
                    return result;
                }

                if ((result = ValidateInputArgsAgainstOptionsType<ProjectStatusWorkflowCmdLineOptions>(args)) != null)
                {
                    return result;
                }

            
                if ((result = ValidateInputArgsAgainstOptionsType<DatasetDownloadWorkflowCmdLineOptions>(args)) != null)
                {
                    return result;
                }


            }
            throw new System.ArgumentException("Invalid command line arguments");
        }

        /// <summary>
        /// Returns the parsed object as the base type, or null on any parse error, so the caller
        /// can go on to the next type.
        /// </summary>
        private POSPacCmdLineOptions ValidateInputArgsAgainstOptionsType<T>(string[] args) where T : POSPacCmdLineOptions
        {
            ParserResult<T> result = _parser.ParseArguments<T>(args);

            if (result is Parsed<T>)
                return (result as Parsed<T>).Value;

            return null;
        }
    }
}
