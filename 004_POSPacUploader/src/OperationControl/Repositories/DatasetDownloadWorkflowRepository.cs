using POSPacUploader.OperationControl.Models;
using POSPacUploader.OperationControl.OperationUtils;

namespace POSPacUploader.OperationControl.Repositaries
{
    class DatasetDownloadWorkflowRepositary : OperationWorkflowRepositary
    {
        public DatasetDownloadWorkflowRepositary(DatasetDownloadWorkflowParams workflowParams) : base()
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
