/*
 * File lookups for the upload: finding files by pattern or extension, listing a directory, and
 * building the name-plus-multipart entries that the signed-URL request sends.
 */
using POSPacUploader.API.Models.APIRequestObjects;


namespace POSPacUploader.OperationControl.Interfaces
{
    public interface IFileSystemHelper
    {
        string[] FindFileWithPatternOrExtension(string folderToLookIn, string pattern);
        string[] GetFilesFromDirectory(string folderToLookIn);
        string[] GetFileNamesFromDirectory(string directoryPath);
        FileInfoForSignedURLRequest[] GetFileNamesWithMultipartFlagFromDirectory(string directoryPath, string filterCondition = "*");
        FileInfoForSignedURLRequest[] GetFileNamesWithMultipartFlagFromFilesPath(string[] filesPath);
        FileInfoForSignedURLRequest GetFileInfoForSignedURLRequest(string filePath);
    }
}
