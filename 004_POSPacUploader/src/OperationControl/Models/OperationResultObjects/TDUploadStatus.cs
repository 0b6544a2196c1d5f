/*
 * Names the two upload outcomes, fixed at zero and one.
 */
namespace POSPacUploader.OperationControl.Models.OperationResultObjects
{
    public enum TDUploadStatus
    {
        SUCCESS = 0,
        FAILURE = 1
    }
}
