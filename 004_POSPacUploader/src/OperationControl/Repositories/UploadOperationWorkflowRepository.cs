/*
 * Copies the upload command-line values into the shared fields: credentials, token, project id,
 * notification email, user metadata, zip and JSON paths, output folder, multipart size and
 * clear-dataset flag. It also sets the temp directory, so the instruction, parameter and archive
 * path getters work for this workflow.
 */
using POSPacUploader.OperationControl.Models;
using POSPacUploader.OperationControl.OperationUtils;

namespace POSPacUploader.OperationControl.Repositories
{
    public class UploadOperationWorkflowRepository : OperationWorkflowRepository
    {
        public UploadOperationWorkflowRepository(UploadOperationWorkflowParams workflowParams) : base()
        {
            _clientId = workflowParams.CommandLineParams.ClientID;
            _clientSecret = workflowParams.CommandLineParams.ClientSecret;
            _posBatFilePath = workflowParams.CommandLineParams.POSBatFilePath;
            _notificationEmail = workflowParams.CommandLineParams.NotificationEmail;
            _userMetaInfo = workflowParams.CommandLineParams.UserMetaInfo;
            _accessToken = workflowParams.CommandLineParams.Token;
            _projectId = workflowParams.CommandLineParams.ProjectId;
            _projectZipPath = workflowParams.CommandLineParams.ZipFilePath;
            _projectJsonPath = workflowParams.CommandLineParams.JsonFilePath;
            _quietMode = workflowParams.CommandLineParams.QuietMode;
            _tempDirectory = workflowParams.TempDirectory;
            // The mapper starts empty, so its setters must be called before its getters.
            _projectFeatureMapper = new ProjectFeatureMapper();
            _outputFolderPath = workflowParams.CommandLineParams.OutputFolderPath;
            _fileSizeForMultipartUploadInMb = workflowParams.CommandLineParams.FileSizeForMultipartInMb;
            _clearInputDatasets = workflowParams.CommandLineParams.ClearInputDataset;
        }
    }
}
