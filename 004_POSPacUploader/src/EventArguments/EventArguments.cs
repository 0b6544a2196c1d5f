/*
 * Defines the payloads an operation reports when it completes, is skipped or fails, and each one
 * carries a status code. Completed and skipped results hold a factory that builds the next
 * operation from the workflow. Completed and failed results also carry a flag saying whether the
 * status should be updated.
 */
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.OperationControl;
using System;

namespace POSPacUploader.EventArguments
{
    public class OperationResultArgs
    {
        public OperationStatusCode StatusCode;
    }

    public class OperationCompletedResultArgs : OperationResultArgs
    {
        public Func<OperationWorkflow, IOperation> NextOperation;

        public bool ShouldUpdateStatus;
    }

    public class OperationSkippedResultArgs : OperationResultArgs
    {
        public Func<OperationWorkflow, IOperation> NextOperation;
    }

    public class OperationFailedResultArgs : OperationResultArgs
    {
        public string Message;

        public bool ShouldUpdateStatus;
    }
}
