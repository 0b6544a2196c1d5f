/*
 * Contract for uploading a project tar file using a parameters file, optionally in quiet mode.
 */
using POSPacUploader.OperationControl.Models.OperationResultObjects;

namespace POSPacUploader.OperationControl.Interfaces
{
    public interface ITDUploadProcess
    {
        TDUploadResult ExecuteTDUploadProcess(string uploadParametersPath, string projectTarFilePath, bool quietMode);
    }
}
