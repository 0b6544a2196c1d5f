/*
 * Lists the files in a directory in one of three forms: full paths, bare names, or upload
 * descriptors. An upload descriptor pairs each file name with a flag that tells whether the file
 * is larger than the multipart threshold. That threshold comes from the shared workflow interactor
 * passed to the constructor and is queried once for every file described. Only the top level of a
 * directory is searched, so files in subfolders are never returned.
 */
using POSPacUploader.API;
using POSPacUploader.API.Models.APIRequestObjects;
using POSPacUploader.OperationControl.Interfaces;
using System.IO;
using System.Linq;

namespace POSPacUploader.OperationControl.OperationUtils
{
    public class FileSystemHelper : IFileSystemHelper
    {

        #region Declarations

        protected OperationWorkflowInteractor _interactor;

        #endregion

        #region Constructor

        public FileSystemHelper(OperationWorkflowInteractor interactor)
        {
            _interactor = interactor;
        }

        #endregion

        #region Public Methods

        public string[] FindFileWithPatternOrExtension(string folderToLookIn, string pattern)
        {
            // Empty strings are rejected as well as null, and both raise ArgumentNullException
            // before Directory.GetFiles is reached.
            if (string.IsNullOrEmpty(folderToLookIn) || string.IsNullOrEmpty(pattern))
            {
                throw new System.ArgumentNullException("FolderToLookIn or Pattern is null");
            }
            return Directory.GetFiles(folderToLookIn, pattern);
        }

        public string[] GetFilesFromDirectory(string folderToLookIn)
        {
            return Directory.GetFiles(folderToLookIn);
        }

        public string[] GetFileNamesFromDirectory(string directoryPath)
        {

            // Drops the directory part of each path, so callers get names such as "a.bin" rather
            // than full paths.
            string[] filesToUpload = (from file in Directory.GetFiles(directoryPath, "*", SearchOption.TopDirectoryOnly)
                                      select Path.GetFileName(file)).ToArray();
            return filesToUpload;
        }

        public FileInfoForSignedURLRequest[] GetFileNamesWithMultipartFlagFromDirectory(string directoryPath, string filterCondition = "*")
        {


            // filterCondition defaults to "*", so without a filter every top-level file is
            // described.
            FileInfoForSignedURLRequest[] filesToUpload = (from file in Directory.GetFiles(directoryPath, filterCondition, SearchOption.TopDirectoryOnly)
                                                           select GetFileInfoForSignedURLRequest(file)).ToArray();
            return filesToUpload;
        }

        public FileInfoForSignedURLRequest[] GetFileNamesWithMultipartFlagFromFilesPath(string[] filesPath)
        {
            FileInfoForSignedURLRequest[] filesToUpload = (from filePath in filesPath
                                                           select GetFileInfoForSignedURLRequest(filePath)).ToArray();

            return filesToUpload;
        }

        public FileInfoForSignedURLRequest GetFileInfoForSignedURLRequest(string filePath)
        {
            FileInfo fileInfo = new FileInfo(filePath);
            // A file counts as multipart only when it is strictly larger than the threshold; a
            // file whose size equals the threshold is sent as a single part.
            FileInfoForSignedURLRequest file = new FileInfoForSignedURLRequest()
            {
                FileName = fileInfo.Name,
                IsMultipart = fileInfo.Length > _interactor.GetFileSizeForMultipartUpload()
            };
            return file;
        }
        #endregion
    }
}
