using POSPacUploader.EventArguments;
using POSPacUploader.OperationControl.Models;
using System;

namespace POSPacUploader.OperationControl.Operations
{
    /// <summary>
    /// Prints the application version. The version workflow has no interactor, so no status is recorded.
    /// </summary>
    public class PrintVersionInfoOperation : BaseOperation
    {
        public PrintVersionInfoOperation(OperationWorkflow context)
        {
            _operationWorkflowStrategy = context._operationWorkflowStrategy;
            _operationWorkflowInteractor = context._operationWorkflowInteractor;
        }

        public override OperationResultArgs Execute()
        {
            Console.WriteLine("POSPacCloud version " + ApplicationConstants.APPLICATION_VERSION);
            return new OperationCompletedResultArgs()
            {
                ShouldUpdateStatus = false,
                StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_PRINT_VERSION_SUCCEEDED,
                NextOperation = _nextOperation
            };
        }
    }
}
