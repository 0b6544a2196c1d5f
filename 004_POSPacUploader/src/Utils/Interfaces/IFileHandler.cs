/*
 * Declares a contract to read a file's text by path and write text to one.
 */
using System;

namespace POSPacUploader.Utils.Interfaces
{
    public interface IFileHandler
    {
        String ReadContentsFromFile(String path);
        void WriteContentsToFile(String path, String content);
    }
}
