/*
 * Copies the download workflow's command-line credentials, token, project id, include-output flag
 * and quiet flag into the shared fields. No temp directory or feature mapper is set, so here the
 * temp-path getters throw and GetProjectFeatureMapper returns null.
 */
using POSPacUploader.OperationControl.Models;
using POSPacUploader.OperationControl.OperationUtils;

namespace POSPacUploader.OperationControl.Repositories
{
    class DatasetDownloadWorkflowRepository : OperationWorkflowRepository
    {
        public DatasetDownloadWorkflowRepository(DatasetDownloadWorkflowParams workflowParams) : base()
        {
            _clientId = workflowParams.CommandLineParams.ClientID;
            _clientSecret = workflowParams.CommandLineParams.ClientSecret;
            _accessToken = workflowParams.CommandLineParams.Token;
            _projectId = workflowParams.CommandLineParams.ProjectId;
            _includeOutputFiles = workflowParams.CommandLineParams.IncludeOutput;
            _quietMode = workflowParams.CommandLineParams.QuietMode;
        }
    }
}
