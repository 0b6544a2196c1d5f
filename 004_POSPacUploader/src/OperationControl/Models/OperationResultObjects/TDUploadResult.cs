/*
 * Pairs an upload status value with a free-text message.
 */
namespace POSPacUploader.OperationControl.Models.OperationResultObjects
{
    public class TDUploadResult
    {
        public TDUploadStatus Status;
        public string Message;
    }
}
