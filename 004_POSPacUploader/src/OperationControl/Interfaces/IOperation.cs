/*
 * A single step that runs via Execute and reports an OperationResultArgs.
 */
using POSPacUploader.EventArguments;

namespace POSPacUploader.OperationControl.Interfaces
{
    public interface IOperation
    {
        OperationResultArgs Execute();
    }
}
