/*
 * Contract for extracting a zip archive into a destination folder; returns a bool.
 */
namespace POSPacUploader.OperationControl.Interfaces
{
    public interface ICompressionHelper
    {
        bool DecompressZipFile(string zipfilePath, string destinationFolderPath);
    }
}
