using POSPacUploader.CommandLineInputHandling;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.Strategies.Cloud;
using POSPacUploader.OperationControl.Strategies.OperationObjects;
using POSPacUploader.OperationControl.Strategies.PreOperation;
using System;

namespace POSPacUploader.OperationControl.Strategies
{
    internal interface IOperationWorkflowBuilderStrategy
    {
        IOperationWorkflow ReturnOperationWorkflow(POSPacCmdLineOptions options);
    }

    public interface IOperationWorkflowStrategy
    {
        bool skipOperation(String operationType);
    }
}
