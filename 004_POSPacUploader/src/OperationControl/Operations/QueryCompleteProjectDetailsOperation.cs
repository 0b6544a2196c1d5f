/*
 * Fetches a project's complete details and saves them as an indented JSON file, together with the
 * SBET stats and processing results the interactor holds. It also records the input, output and
 * execution dataset paths for the dataset download that follows. The local folder is named after
 * the project ID under the current working directory and is recreated empty on each run. When the
 * details have no input directory, the chain stops here instead of downloading.
 */
using Newtonsoft.Json;
using POSPacUploader.EventArguments;
using POSPacUploader.Models;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.OperationControl.OperationWorkflows;
using POSPacUploader.Utils;
using System;
using System.IO;

namespace POSPacUploader.OperationControl.Operations
{
    class QueryCompleteProjectDetailsOperation : BaseOperation
    {
        public QueryCompleteProjectDetailsOperation(OperationWorkflow context)
        {
            this._operationWorkflowStrategy = context._operationWorkflowStrategy;
            this._operationWorkflowInteractor = context._operationWorkflowInteractor;
        }

        public override OperationResultArgs Execute()
        {
            // Download is the default next step; it is cleared below when there is nothing to
            // download.
            _nextOperation = context => new DownloadDatasetOperation(context);

            if (CanSkipOperation(ApplicationUtils.getTypeAsString(this)))
                return GetOperationSkippedArgs();

            Log.Instance.Info("Getting Complete Project Details");
            try
            {
                var apiResult = this._operationWorkflowInteractor.GetCompleteProjectDetailsAPI().GetCompleteProjectDetails(new API.RestClient(), this._operationWorkflowInteractor.GetAccessToken(), this._operationWorkflowInteractor.GetProjectID());
                if (apiResult.Error == null)
                {
                    // create download directory
                    var dirpath = Path.Combine(Directory.GetCurrentDirectory(), this._operationWorkflowInteractor.GetProjectID());
                    // Deleting and recreating the folder drops files from any earlier run before
                    // the new JSON and downloads are written.
                    if (Directory.Exists(dirpath))
                        Directory.Delete(dirpath, true);

                    Directory.CreateDirectory(dirpath);

                    //save json
                    string filename = Path.GetFileName(apiResult.Result.ProjectId + ApplicationConstants.JSON_FILE_EXTENSION);
                    string jsonData = JsonConvert.SerializeObject(new CompleteProjectDetailsObject() { CompleteProjectDetails = apiResult.Result, SbetStats = this._operationWorkflowInteractor.GetSbetStats(), ProjectProcessingResults = this._operationWorkflowInteractor.GetProjectProcessingResult() }, Formatting.Indented);
                    // The file name comes from the response's project ID passed through
                    // Path.GetFileName, so for project abc it is abc.json inside the abc folder,
                    // and any directory part in that ID is dropped. The folder itself is named
                    // from the interactor's project ID.
                    File.WriteAllText(Path.Combine(dirpath, filename), jsonData);
                    Log.Instance.Info("Complete project details written to " + filename);

                    // Only the input directory is checked; the output and execution paths are
                    // stored as returned, even if null.
                    if (apiResult.Result.InputDirectory != null)
                    {
                        // set next operation
                        ProjectDatasetsPathObject pathObect = new ProjectDatasetsPathObject
                        {
                            InputDatasetPath = apiResult.Result.InputDirectory,
                            OutputDatasetPath = apiResult.Result.OutputDirectory,
                            ExecutionDatasetPath = apiResult.Result.ExecutionDataDirectory
                        };
                        this._operationWorkflowInteractor.SetProjectDatasetsPath(pathObect);
                    }
                    else
                    {
                        //skipping the download dataset operation as no directory returned
                        Log.Instance.Info("Skipping Download Dataset Operation since the NULL Input Dataset Path");
                        _nextOperation = null;
                    }

                    // Success does not request a status update, and NextOperation is null when the
                    // input directory was missing.
                    return new OperationCompletedResultArgs()
                    {
                        ShouldUpdateStatus = false,
                        StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_QUERY_COMPLETE_PROJECT_DETAILS_SUCCEEDED,
                        NextOperation = this._nextOperation
                    };
                }
                else
                {
                    // API errors are thrown so they share the failed result built for any other
                    // exception, with the error text as the message.
                    throw new Exception(apiResult.Error);
                }
            }
            catch (Exception e)
            {
                return new OperationFailedResultArgs()
                {
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_QUERY_COMPLETE_PROJECT_DETAILS_FAILED,
                    Message = e.Message,
                    ShouldUpdateStatus = false
                };
            }
        }
    }
}
