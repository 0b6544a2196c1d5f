/*
 * Seeds the repository for status checks directly from the parsed status options, including the
 * download path and output folder; the temp directory and feature mapper stay unset.
 */
using POSPacUploader.CommandLineInputHandling;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.OperationControl.OperationUtils;

namespace POSPacUploader.OperationControl.Repositories
{
    public class ProjectStatusOperationWorkflowRepository : OperationWorkflowRepository
    {
        public ProjectStatusOperationWorkflowRepository(ProjectStatusWorkflowCmdLineOptions workflowParams) : base()
        {
            _clientId = workflowParams.ClientID;
            _clientSecret = workflowParams.ClientSecret;
            _accessToken = workflowParams.Token;
            _projectId = workflowParams.ProjectID;
            _downloadPath = workflowParams.DownloadPath;
            _quietMode = workflowParams.QuietMode;
            _outputFolderPath = workflowParams.OutputFolderPath;
        }
    }
}
