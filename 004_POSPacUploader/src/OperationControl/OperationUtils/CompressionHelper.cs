/*
 * Extracts a zip archive into a folder and reports the outcome as a boolean. Any exception raised
 * during extraction is logged as an error and returned as false instead of being thrown.
 */
using POSPacUploader.OperationControl.Interfaces;
using System;
using System.IO.Compression;


namespace POSPacUploader.OperationControl.OperationUtils
{

    public class CompressionHelper : ICompressionHelper
    {
        public bool DecompressZipFile(string zipfilePath, string destinationFolderPath)
        {
            try
            {
                ZipFile.ExtractToDirectory(zipfilePath, destinationFolderPath);
            }
            catch (Exception e)
            {
                Log.Instance.Error(e.Message);
                return false;
            }
            return true;
        }
    }
}
