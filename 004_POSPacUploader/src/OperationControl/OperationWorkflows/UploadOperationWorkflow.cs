/*
 * Runs a project upload and cleans up after it. The constructor validates credentials, the output
 * folder and the project inputs, then puts the options and the base temp directory into a
 * repository behind the interactor. Both the main run and the status-update operation begin with
 * authentication. Status updates go through a new SetProjectStatusOperation. Completion writes a
 * SUCCESS result file carrying the project id and access token. Cleanup removes the temp directory
 * and, depending on what the interactor reports, the extracted dataset folder and the input
 * dataset or web upload files.
 */
using POSPacUploader.CommandLineInputHandling;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.OperationControl.Operations;
using POSPacUploader.OperationControl.Repositories;
using POSPacUploader.OperationControl.Strategies;
using POSPacUploader.Utils;
using System;
using System.Collections.Generic;
using System.IO;

namespace POSPacUploader.OperationControl.OperationWorkflows
{
    public class UploadOperationWorkflow : OperationWorkflow
    {
        public UploadOperationWorkflow(UploadWorkflowWithCustomEmailCmdLineOptions workflowOptions)
        {
            if (string.IsNullOrEmpty(workflowOptions.Token))
            {
                // Check for client credentials
                if (string.IsNullOrEmpty(workflowOptions.ClientID) || string.IsNullOrEmpty(workflowOptions.ClientSecret))
                    throw new ArgumentNullException("Accesstoken or Client Credentials are invalid");
            }

            workflowOptions.OutputFolderPath = ApplicationUtils.TrimDirectoryPath(workflowOptions.OutputFolderPath);
            if (string.IsNullOrEmpty(workflowOptions.OutputFolderPath) || string.IsNullOrEmpty(workflowOptions.OutputFolderPath))
                throw new ArgumentNullException("OutputFolderPath or UserMetaInfo is null");

            // Project inputs are accepted in three ways: a POSBat path alone, a project ID
            // together with a zip path, or a JSON path. For example, with no POSBat, a project ID
            // set, an empty zip path and a JSON path given, validation passes; with the JSON path
            // also empty, it throws.
            if (string.IsNullOrEmpty(workflowOptions.POSBatFilePath))
            {
                // check for project details
                if (string.IsNullOrEmpty(workflowOptions.ProjectId) || string.IsNullOrEmpty(workflowOptions.ZipFilePath))
                {
                    if (string.IsNullOrEmpty(workflowOptions.JsonFilePath))
                    {
                        throw new ArgumentNullException("Invalid project details");
                    }
                }
            }

            // When the output folder is the default one, it is replaced by its parent directory as
            // returned by Path.GetDirectoryName.
            if (workflowOptions.OutputFolderPath.Equals(ApplicationConstants.DEFAULT_OUTPUT_FOLDER))
                workflowOptions.OutputFolderPath = Path.GetDirectoryName(workflowOptions.OutputFolderPath);

            Models.UploadOperationWorkflowParams workflowParams = new Models.UploadOperationWorkflowParams
            {
                CommandLineParams = workflowOptions,
                TempDirectory = this._tempDirectory
            };

            _operationWorkflowInteractor = new OperationWorkflowInteractor();
            _operationWorkflowInteractor.SetRepository(new UploadOperationWorkflowRepository(workflowParams));
            _operationWorkflowStrategy = new UploadOperationWorkflowStrategy(_operationWorkflowInteractor);
            _currentContext = this;
            _initialOperation = context => new AuthenticationOperation(context);
            // _projectStatusUpdateOperation is set to start with authentication as well, kept
            // apart from _initialOperation.
            _projectStatusUpdateOperation = context => new AuthenticationOperation(context);
        }

        public override void OnWorkflowCompleted()
        {
            OutputResultData data = new OutputResultData
            {
                ProjectId = this._operationWorkflowInteractor.GetProjectID(),
                AccessToken = this._operationWorkflowInteractor.GetAccessToken(),
                ProjectStatus = ApplicationConstants.OPERATION_UPLOAD_SUCCEEDED_STATUS
            };

            OutputResultObject output = new OutputResultObject()
            {
                Status = "SUCCESS",
                Message = "Project Upload Successful",
                Data = data
            };

            WriteResultContent(output, "results_" + this._operationRequestTimeStamp + ApplicationConstants.JSON_FILE_EXTENSION);
        }

        /// <summary>
        /// Ignores the status code passed in. It runs a fresh SetProjectStatusOperation built on
        /// this workflow and discards its result.
        /// </summary>
        public override void UpdateProjectStatus(OperationStatusCode currentProjectStatus)
        {
            this.GetProjectStatusUpdateOperation().Execute();
        }

        public override IOperation GetProjectStatusUpdateOperation()
        {
            return new SetProjectStatusOperation(this);
        }

        public override void InitializeTempDirectory()
        {
            if (!Directory.Exists(_tempDirectory))
            {
                Directory.CreateDirectory(_tempDirectory);
            }
        }

        /// <summary>
        /// Removing the temp directory sits outside the try, so an error there reaches the caller.
        /// Errors in the later deletions are only logged.
        /// </summary>
        public override void CleanUpWorkspace()
        {
            if (Directory.Exists(_tempDirectory))
                Directory.Delete(_tempDirectory, true);

            try
            {
                List<string> filesToDelete = new List<string>();
                // Path.GetDirectoryName returns null for a null zip path. That turns off both the
                // extracted-folder deletion and the whole-folder branch below.
                string inputDataSetPath = Path.GetDirectoryName(_operationWorkflowInteractor.GetPOSPacDataZipPath());
                if (_operationWorkflowInteractor.GetProjectID() != null && inputDataSetPath != null)
                {
                    // Delete "<project_id> - Extracted" folder
                    filesToDelete.Add(System.IO.Path.Combine(inputDataSetPath, _operationWorkflowInteractor.GetProjectID() + ApplicationConstants.DATASET_FOLDER_SUFFIX));
                }

                // check for the need to clear the input dataset folder
                if (_operationWorkflowInteractor.GetClearInputDatasetFlag())
                {
                    // Delete "web_upload_<pjparams file>" folder or in case of full posbat parsing, the entire dataset
                    string jsonPath = _operationWorkflowInteractor.GetProjectParamsJsonPath();
                    
                    // The folder holding the zip takes priority; the JSON-based cleanup runs only
                    // when no zip path is known.
                    if (inputDataSetPath != null)
                    {
                        filesToDelete.Add(inputDataSetPath);
                    }
                    else if (jsonPath != null)
                    {
                        string containingFolder = Path.GetDirectoryName(jsonPath);
                        string pjPramsFileName = Path.GetFileNameWithoutExtension(jsonPath);
                        // For a JSON path of C:\data\pj.json this queues C:\data\web_upload_pj and
                        // deletes the JSON file itself right away.
                        filesToDelete.Add(System.IO.Path.Combine(containingFolder, "web_upload_" + pjPramsFileName));
                        if (File.Exists(jsonPath))
                        {
                            File.Delete(jsonPath);
                        }
                    }
                }

                // Folders that do not exist are skipped. Each other folder is emptied of files,
                // then of subdirectories recursively, and removed last. The extracted folder is
                // queued before its parent dataset folder, so it is gone by the time the parent is
                // processed. An exception stops the loop and leaves the later entries in place.
                foreach (var folder in filesToDelete)
                {
                    if (!Directory.Exists(folder))
                        continue;

                    DirectoryInfo dInfo = new DirectoryInfo(folder);
                    foreach (FileInfo file in dInfo.GetFiles())
                    {
                        file.Delete();
                    }
                    foreach (DirectoryInfo subDir in dInfo.GetDirectories())
                    {
                        subDir.Delete(true);
                    }
                    dInfo.Delete();
                }
            }
            catch(Exception e)
            {
                Log.Instance.Error("Caught exception while cleaning workspace - " + e);
            }

        }
    }
}
