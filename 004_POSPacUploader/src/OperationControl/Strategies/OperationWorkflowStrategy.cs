/*
 * Declares two contracts: one builds an operation workflow from parsed command-line options, and
 * the other decides for each operation type whether it is skipped.
 */
using POSPacUploader.CommandLineInputHandling;
using POSPacUploader.OperationControl.Interfaces;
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
