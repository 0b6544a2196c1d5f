/*
 * Gathers the fixed strings and numbers shared across the uploader: the console usage text, date
 * and file-name formats, status markers, processing mode names, result folder and file names, and
 * the names that label workflows, operations and result argument types. All but
 * APPLICATION_VERSION are const, so code in other assemblies copies their values in at build time.
 * Two of the strings, the default email and the default output folder, are also option defaults in
 * POSPacCmdLineOptions.
 */
namespace POSPacUploader
{
    public class ApplicationConstants
    {
        // Command Line Usage examples
        public const string CONSOLE_USAGE_STRING = "usage: \nPOSPacCloud [-v | --version] \n[-c <CLIENT_ID>] [-s <CLIENT_SECRET>] \n[-b <POSBAT_FILE_PATH>] [-o <OUTPUT_RESULTS_FILE>] \n[-q <PROJECT_ID>] [-p <DOWNLOAD_FILE_PATH>] [-e <NOTIFICATION_EMAIL>]\n [-i]";

        // Date Formats
        public const string DATE_TIME_FORMAT = "ddd MMM dd yyyy HH:mm:ss";
        /// <summary>
        /// Literal text marking a time as UTC with zero offset; it is a suffix string, not a
        /// DateTime format pattern.
        /// </summary>
        public const string DATE_TIME_ZONE_SUFFIX = " GMT+0000 (UTC)";
        /// <summary>
        /// Has the same fields as DATE_TIME_FORMAT but puts the day of the month before the
        /// abbreviated month name; HH gives a 24-hour clock in both.
        /// </summary>
        public const string T0X_DATE_TIME_FORMAT = "ddd dd MMM yyyy HH:mm:ss";

        // Strings
        public const string DEFAULT_CLIENT_EMAIL = "default-email";
        /// <summary>
        /// Matches the DefaultValue of the -o option, so an OutputFilePath equal to this text means
        /// -o was not supplied; DEFAULT_CLIENT_EMAIL plays the same role for -e.
        /// </summary>
        public const string DEFAULT_OUTPUT_FOLDER = "default-output-folder";
        /// <summary>
        /// Yields 14 digits ordered from year down to second, so file names built with it sort by
        /// time when compared as plain strings.
        /// </summary>
        public const string FILENAME_TIMESTAMP_FORMAT = "yyyyMMddHHmmss";
        public const string OPERATION_UPLOAD_SUCCEEDED_STATUS = "FINISH_UPLOAD_SUCCEEDED";
        public const string EXECUTION_FINISHED = "EXECUTION_FINISHED";
        public const string EXECUTION_FAILED = "EXECUTION_FAILED";
        /// <summary>
        /// Log.CloseConsoleLogAppender closes only an appender whose name equals this exactly, so
        /// it has to match the console appender's name in the log4net configuration for quiet mode
        /// to silence output.
        /// </summary>
        public const string CONSOLE_LOG_APPENDER = "ConsoleAppender";
        /// <summary>
        /// These are the opening characters of an XML declaration, usable as a prefix test for XML
        /// text.
        /// </summary>
        public const string XML_DOCUMENT_STARTING = "<?xml";
        /// <summary>
        /// Declared static rather than const, so unlike its neighbours it can be reassigned at run
        /// time, and callers read its current value rather than a copy made at build time.
        /// </summary>
        public static string APPLICATION_VERSION = "0.0.70";

        // Processing Modes
        public const string PROCESSING_MODE_SMART_BASE = "INFUSION_SMART_BASE";
        public const string PROCESSING_MODE_SINGLE_BASE = "INFUSION_SINGLE_BASE";
        public const string PROCESSING_MODE_PPRTX = "INFUSION_PPRTX";
        public const string PROCESSING_MODE_RTX = "RTX";
        public const string PROCESSING_MODE_EXTRACT_ONLY = "EXTRACT_ONLY";

        // Multipart Transfer Constants
        public const int ONE_MEGABYTE = 1024 * 1024;

        // Dataset
        public const string DATASET_FOLDER_SUFFIX = " - Extracted";
        public const string JSON_FILE_EXTENSION = ".json";

        // Result files related constants
        public const string RESULT_MISSION_FOLDER_NAME = "Mission 1";
        /// <summary>
        /// Going by the .tar.gz ending, this names a gzip-compressed tar archive.
        /// </summary>
        public const string EXECUTION_DATASET_TAR_FILE_NAME = "pospac8_process_directory.tar.gz";

        // Execution Data Set Constants
        public const string EXECUTION_DATASET_FOLDER_NAME = "executionData";

        // Operation Workflow Names
        public const string VERSION_WORKFLOW_CMD_OPTIONS = "VersionWorkflowCmdLineOptions";
        /// <summary>
        /// The custom-email and default-email uploads are separate workflow names; the -e option
        /// falls back to DEFAULT_CLIENT_EMAIL when it is absent.
        /// </summary>
        public const string UPLOAD_WORKFLOW_CUSTOM_EMAIL_CMD_OPTIONS = "UploadWorkflowWithCustomEmailCmdLineOptions";
        public const string UPLOAD_WORKFLOW_DEFAULT_EMAIL_CMD_OPTIONS = "UploadWorkflowWithDefaultEmailCmdLineOptions";
        public const string PROJECT_STATUS_WORKFLOW_CMD_OPTIONS = "ProjectStatusWorkflowCmdLineOptions";
        public const string INSTRUCTION_JSON_GENERATION_WORKFLOW_CMD_OPTIONS = "InstructionJSONGenerationWorkflowCmdLineOptions";
        public const string INPUT_OUTPUT_DATASET_DOWNLOAD_CMD_OPTIONS = "DatasetDownloadWorkflowCmdLineOptions";

        // Operation Names
        public const string POSBAT_PARSE_OPERATION = "PosbatParseOperation";
        public const string QAQC_OPERATION = "QAQCOperation";
        public const string POSITION_FILE_PARSE_OPERATION = "PositionFileParseOperation";
        public const string UPDATE_PROJECT_OPERATION = "UpdateProjectOperation";
        public const string UPDATE_PROJECT_FEATURE_OPERATION = "UpdateProjectFeatureOperation";
        public const string CHECK_ENTITLEMENT_OPERATION = "CheckEntitlementOperation";
        public const string GET_SIGNED_URL_OPERATION = "GetSignedUrlOperation";
        public const string START_UPLOAD_OPERATION = "StartUploadOperation";
        public const string FINISH_UPLOAD_OPERATION = "FinishUploadOperation";
        public const string POSBAT_GENERATION_OPERATION = "POSBatGenerationOperation";
        public const string CREATE_PROJECT_OPERATION = "CreateProjectOperation";
        public const string PREPARE_POSPAC_DATA_OPERATION = "PreparePOSPacDataOperation";
        public const string AUTHENTICATION_OPERATION = "AuthenticationOperation";
        public const string INSTRUCTION_JSON_BUILD_OPERATION = "InstructionJsonBuildOperation";
        public const string QUERY_PROJECT_STATUS_OPERATION = "QueryProjectStatusOperation";
        public const string QUERY_COMPLETE_PROJECT_DETAILS_OPERATION = "QueryCompleteProjectDetailsOperation";
        public const string DOWNLOAD_DATASET_OPERATION = "DownloadDatasetOperation";

        // Result Args Constants
        public const string OPERATION_RESULT_COMPLETED_ARGS = "OperationCompletedResultArgs";
        public const string OPERATION_RESULT_SKIPPED_ARGS = "OperationSkippedResultArgs";
        public const string OPERATION_RESULT_FAILED_ARGS = "OperationFailedResultArgs";

        // File size transfer mode specifications
        public const int MAX_FILE_UPLOAD_SIZE_LIMIT_FOR_MULTIPART_IN_MBYTES = 100;
        /// <summary>
        /// Combined with ONE_MEGABYTE, these bounds are 5 × 1,048,576 = 5,242,880 bytes and 100 ×
        /// 1,048,576 = 104,857,600 bytes.
        /// </summary>
        public const int MIN_FILE_UPLOAD_SIZE_LIMIT_FOR_MULTIPART_IN_MBYTES = 5;
    }
}
