/*
 * Prepares and finishes a project status query. The constructor validates credentials and paths,
 * normalizes the output folder, and passes the options straight into a repository behind the
 * interactor; authentication starts the chain. On completion it reads the project's id, name,
 * status, status type, processing result, SBET stats and reason from the interactor and writes
 * them as a SUCCESS result JSON file. No workspace cleanup or status update happens for this
 * workflow.
 */
using POSPacUploader.CommandLineInputHandling;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.OperationControl.Operations;
using POSPacUploader.OperationControl.Repositories;
using POSPacUploader.OperationControl.Strategies;
using POSPacUploader.Utils;
using System;

namespace POSPacUploader.OperationControl.OperationWorkflows
{
    public class ProjectStatusOperationWorkflow : OperationWorkflow
    {
        public ProjectStatusOperationWorkflow(ProjectStatusWorkflowCmdLineOptions workflowOptions)
        {
            // A token is enough on its own. Without one, both a client ID and a client secret must
            // be present.
            if (string.IsNullOrEmpty(workflowOptions.Token))
            {
                // Check for client credentials
                if (string.IsNullOrEmpty(workflowOptions.ClientID) || string.IsNullOrEmpty(workflowOptions.ClientSecret))
                    throw new ArgumentNullException("Accesstoken or Client Credentials are invalid");
            }

            // The output path is trimmed before the null check, so the check and the default
            // comparison below both see the trimmed value.
            workflowOptions.OutputFolderPath = ApplicationUtils.TrimDirectoryPath(workflowOptions.OutputFolderPath);
            if (workflowOptions.ProjectID == null || workflowOptions.DownloadPath == null || workflowOptions.OutputFolderPath == null)
                throw new ArgumentNullException("ProjectId or Download path or OutputFolderPath is null");

            // When the trimmed path equals the default output folder, null is passed on to the
            // repository in its place.
            if (workflowOptions.OutputFolderPath.Equals(ApplicationConstants.DEFAULT_OUTPUT_FOLDER))
                workflowOptions.OutputFolderPath = null;

            _operationWorkflowInteractor = new OperationWorkflowInteractor();
            _operationWorkflowInteractor.SetRepository(new ProjectStatusOperationWorkflowRepository(workflowOptions));
            _operationWorkflowStrategy = new ProjectStatusOperationWorkflowStrategy(_operationWorkflowInteractor);
            _currentContext = this;
            _initialOperation = context => new AuthenticationOperation(context);
        }

        public override void OnWorkflowCompleted()
        {
            OutputResultData data = new OutputResultData
            {
                ProjectId = this._operationWorkflowInteractor.GetProjectID(),
                ProjectName = this._operationWorkflowInteractor.GetProjectName(),
                ProjectStatus = this._operationWorkflowInteractor.GetProjectStatusAsString(),
                StatusType = this._operationWorkflowInteractor.GetProjectStatusType(),
                Result = this._operationWorkflowInteractor.GetProjectProcessingResult(),
                SbetStats = this._operationWorkflowInteractor.GetSbetStats(),
                Reason = this._operationWorkflowInteractor.GetReason()
            };

            OutputResultObject output = new OutputResultObject()
            {
                Status = "SUCCESS",
                Message = "Project status retrieved",
                Data = data
            };

            // The file name joins the request timestamp with the JSON extension, as results_ plus
            // timestamp plus extension. Where the file is written is decided by
            // WriteResultContent.
            WriteResultContent(output, "results_" + _operationRequestTimeStamp + ApplicationConstants.JSON_FILE_EXTENSION);
        }

        public override void CleanUpWorkspace()
        {
        }

        public override IOperation GetProjectStatusUpdateOperation()
        {
            return null;
        }

        public override void UpdateProjectStatus(OperationStatusCode currentProjectStatus)
        {
            //no op
        }
    }
}
