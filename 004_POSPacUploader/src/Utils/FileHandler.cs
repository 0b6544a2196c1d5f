/*
 * Wraps File.ReadAllText and File.WriteAllText behind IFileHandler; writing replaces any existing
 * file content.
 */
using System.IO;
using POSPacUploader.Utils.Interfaces;

namespace POSPacUploader.Utils
{
    public class FileHandler : IFileHandler
    {
        public string ReadContentsFromFile(string path)
        {
            return File.ReadAllText(path);
        }

        public void WriteContentsToFile(string path, string content)
        {
            File.WriteAllText(path, content);
        }
    }
}
