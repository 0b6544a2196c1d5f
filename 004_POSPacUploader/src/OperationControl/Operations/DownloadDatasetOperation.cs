/*
 * Downloads a project's dataset folders into a folder named after the project ID under the current
 * working directory. Execute asks the browse-directory API for the input folder. It adds the
 * output folder when the interactor's include-output flag is set, and the execution folder when
 * the project status is execution failed. It then walks the returned tree in parallel:
 * DownloadFolderContents creates each local folder, starts an async download for each file not on
 * the exclusion list, waits for them, and recurses into subfolders. Every local path passes
 * through CombineWithinFolder, which refuses names that resolve outside their parent folder.
 */
using POSPacUploader.API.Models.APIRequestObjects;
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.EventArguments;
using POSPacUploader.Models;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.OperationControl.OperationWorkflows;
using POSPacUploader.Utils;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace POSPacUploader.OperationControl.Operations
{
    class DownloadDatasetOperation : BaseOperation
    {
        // Excludes execution read only dir & execution write dir
        private Dictionary<string, Dictionary<string, List<string>>> _exclusionList = new Dictionary<string, Dictionary<string, List<string>>>
        {
            {ApplicationConstants.EXECUTION_DATASET_FOLDER_NAME, new Dictionary<string, List<string>>{ { "Files", new List<string>{"dataocean_write.tar.gz", "dataocean_read_directory.tar.gz"} } } }
        };

        public DownloadDatasetOperation(OperationWorkflow context)
        {
            this._operationWorkflowStrategy = context._operationWorkflowStrategy;
            this._operationWorkflowInteractor = context._operationWorkflowInteractor;
        }

        public override OperationResultArgs Execute()
        {
            // next operation is nothing
            _nextOperation = null;

            if (CanSkipOperation(ApplicationUtils.getTypeAsString(this)))
                return GetOperationSkippedArgs();

            Log.Instance.Info("Downloading project datasets");
            try
            {
                string rootDirectoryPath;
                ProjectDatasetsPathObject datasetPaths = this._operationWorkflowInteractor.GetProjectDatasetsPath();
                string currentProjectStatus = this._operationWorkflowInteractor.GetProjectStatusAsString();

                BrowseDirectoryRequestParams requestParams = new BrowseDirectoryRequestParams();
                List<DirectoryPathObject> directoryPaths = new List<DirectoryPathObject>();
                directoryPaths.Add(new DirectoryPathObject { DirectoryPath = datasetPaths.InputDatasetPath });
                if (this._operationWorkflowInteractor.GetIncludeOutputFilesFlag())
                {
                    directoryPaths.Add(new DirectoryPathObject { DirectoryPath = datasetPaths.OutputDatasetPath });
                }
                // The execution folder is requested only when the status string equals
                // EXECUTION_FAILED exactly.
                if (currentProjectStatus == ApplicationConstants.EXECUTION_FAILED)
                {
                    directoryPaths.Add(new DirectoryPathObject { DirectoryPath = datasetPaths.ExecutionDatasetPath });
                }
                requestParams.DirectoryPaths = directoryPaths.ToArray();

                var apiResult = this._operationWorkflowInteractor.GetBrowseDirectoryAPI().BrowseDirectory(new API.RestClient(), this._operationWorkflowInteractor.GetAccessToken(), requestParams);
                if (apiResult.Error == null)
                {
                    // This is the same folder QueryCompleteProjectDetailsOperation recreates and
                    // writes the project JSON into, so the downloads land next to that file.
                    rootDirectoryPath = Path.Combine(Directory.GetCurrentDirectory(), this._operationWorkflowInteractor.GetProjectID());
                    if (apiResult.Result.DirectoryContents.Length > 0)
                    {
                        ParallelOptions options = new ParallelOptions()
                        {
                            MaxDegreeOfParallelism = 10
                        };

                        // Each top-level folder in the response is downloaded on its own worker,
                        // at most 10 at once, into a subfolder of the root named after that
                        // folder.
                        Parallel.ForEach(apiResult.Result.DirectoryContents, options,
                                (browseContent, state) =>
                                {
                                    DownloadFolderContents(browseContent.Items, CombineWithinFolder(rootDirectoryPath, browseContent.Name));
                                });
                    }

                    // Status is not updated on success, and the null next operation ends the
                    // chain.
                    return new OperationCompletedResultArgs()
                    {
                        ShouldUpdateStatus = false,
                        StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_DOWNLOAD_DATASETS_SUCCEEDED,
                        NextOperation = this._nextOperation
                    };
                }
                else
                {
                    throw new Exception(apiResult.Error);
                }
            }
            catch (Exception e)
            {
                return new OperationFailedResultArgs()
                {
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_DOWNLOAD_DATASET_FAILED,
                    Message = e.Message,
                    ShouldUpdateStatus = false
                };
            }
        }

        /// <summary>
        /// Handles one level of the tree. The files at this level are fully downloaded before its
        /// subfolders are started. Each loop's limit of 10 caps how many async downloads are being
        /// started, not how many are in flight, and nested calls each have their own limit.
        /// </summary>
        public void DownloadFolderContents(DirectoryContentsItem directoryContents, String folderPath)
        {
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            FileListDetails fileList = directoryContents.FileList;
            if (fileList.Count > 0)
            {
                // A ConcurrentBag is used because the parallel loop bodies add tasks from several
                // threads at once.
                ConcurrentBag<Task> tasks = new ConcurrentBag<Task>();

                ParallelOptions options = new ParallelOptions()
                {
                    MaxDegreeOfParallelism = 10
                };

                Parallel.ForEach<FileDetails>(fileList.Files, options,
                        (fileObject, state, index) =>
                        {
                            // A file is skipped only when this folder's name is a key in the
                            // exclusion list and the file name is in that key's Files list. For
                            // example, dataocean_write.tar.gz inside the execution dataset folder
                            // is skipped, while the same name in any other folder is downloaded.
                            if (!_exclusionList.ContainsKey(Path.GetFileName(folderPath)) || !(_exclusionList.ContainsKey(Path.GetFileName(folderPath)) && _exclusionList[Path.GetFileName(folderPath)]["Files"].Contains(Path.GetFileName(fileObject.Path))))
                            {
                                tasks.Add(FileDownloadUrlAsync(fileObject.DownloadDetails.Url, CombineWithinFolder(folderPath, Path.GetFileName(fileObject.Path))));
                            }
                        });

                // A failed download rethrows, so WaitAll throws and the failure climbs through the
                // enclosing Parallel.ForEach loops to the catch in Execute.
                Task.WaitAll(tasks.ToArray());
            }

            DirectoryListDetails directoryList = directoryContents.DirectoryList;
            if (directoryList.Count > 0)
            {
                ParallelOptions options = new ParallelOptions()
                {
                    MaxDegreeOfParallelism = 10
                };

                Parallel.ForEach(directoryList.Directories, options,
                        (directoryObject, state) =>
                        {
                            DownloadFolderContents(directoryObject.Items, CombineWithinFolder(folderPath, directoryObject.Name));
                        });
            }
        }

        private static string CombineWithinFolder(string baseFolder, string name)
        {
            // The base gets exactly one trailing separator, so a sibling such as C:\root2 cannot
            // pass the prefix test for C:\root.
            string basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // A null name resolves to the base folder itself. Names with .. segments or absolute
            // paths are resolved first and only then checked.
            string fullPath = Path.GetFullPath(Path.Combine(basePath, name ?? string.Empty));
            // The comparison ignores case, so C:\Root\a passes for a base of C:\root\. Anything
            // else throws InvalidOperationException, which fails the whole download.
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("Path is outside of the download folder: " + name);
            return fullPath;
        }

        public static async Task FileDownloadUrlAsync(string fileDownloadUrl, string fileDownloadLocation)
        {
            try
            {
                // Log started
                Log.Instance.Info("Download Started! - " + Path.GetFileName(fileDownloadLocation));

                using (var wc = new WebClient())
                {
                    await wc.DownloadFileTaskAsync(
                        // Param1 = Link of file
                        new System.Uri(fileDownloadUrl),
                        // Param2 = Path to save
                        fileDownloadLocation
                    );
                }

                // Log Complete
                Log.Instance.Info("Download Completed! - " + fileDownloadLocation);
            }
            catch (Exception e)
            {
                Log.Instance.Error("Error Occurred during downloading - " + e.Message);
                // Only the part of the URL before the first ? is logged, which keeps any query
                // string out of the log.
                Log.Instance.Info(fileDownloadUrl == null ? null : fileDownloadUrl.Split('?')[0]);
                Log.Instance.Info(fileDownloadLocation);
                throw;
            }
        }
    }
}
