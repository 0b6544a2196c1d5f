/*
 * Wraps the parsed dataset-download command-line options in one parameter object.
 */
using POSPacUploader.CommandLineInputHandling;

namespace POSPacUploader.OperationControl.Models
{
    public class DatasetDownloadWorkflowParams
    {
        public DatasetDownloadWorkflowCmdLineOptions CommandLineParams;
    }
}
