/*
 * Drives a chain of operations: BeginWorkflow runs the initial operation, and each result is
 * dispatched by its type-name string to a completed, skipped or failed handler. Completed and
 * skipped results supply the factory for the next operation, so the chain continues recursively. A
 * null factory ends the chain with workspace cleanup followed by OnWorkflowCompleted. A failed
 * result cleans up, may update the project status, writes or prints a JSON result, and terminates
 * the process with the status code as exit code. _initialOperation, _currentContext and
 * _operationWorkflowInteractor are dereferenced without null checks, so they must be set before
 * BeginWorkflow runs.
 */
using POSPacUploader.API;
using POSPacUploader.CommandLineInputHandling;
using POSPacUploader.EventArguments;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using POSPacUploader.API.Models.APIRequestObjects;
using POSPacUploader.OperationControl.Strategies;

namespace POSPacUploader.OperationControl
{
    public abstract class OperationWorkflow : IOperationWorkflow
    {
        protected IOperation _currentOperation { get; set; }
        protected string _tempDirectory;
        /// <summary>
        /// The timestamp is captured once per instance, so the temp directory name and the results
        /// file name share the same value.
        /// </summary>
        protected string _operationRequestTimeStamp = ApplicationUtils.GetCurrentTimestampString();
        protected Func<OperationWorkflow, IOperation> _initialOperation;
        protected Func<OperationWorkflow, IOperation> _nextOperation;
        protected Func<OperationWorkflow, IOperation> _projectStatusUpdateOperation;
        public IOperationWorkflowStrategy _operationWorkflowStrategy;
        public OperationWorkflowInteractor _operationWorkflowInteractor;
        public OperationWorkflow _currentContext;
        /// <summary>
        /// Keyed by the string that ApplicationUtils.getTypeAsString produces for a result;
        /// HandleOperationResult indexes the dictionary directly, so a result whose string is not
        /// one of these three keys throws KeyNotFoundException.
        /// </summary>
        Dictionary<string, Action<OperationResultArgs>> _projectResultTypeMapper;
        public OperationWorkflow()
        {
            _tempDirectory = Path.Combine(ApplicationUtils.GetApplicationDirectory(), "temp_" + _operationRequestTimeStamp);
            Action<OperationResultArgs> OnOperationCompleted_Handler = (args) => OnOperationCompleted(args as OperationCompletedResultArgs);
            Action<OperationResultArgs> OnOperationSkipped_Handler = (args) => OnOperationSkipped(args as OperationSkippedResultArgs);
            Action<OperationResultArgs> OnOperationFailed_Handler = (args) => OnOperationFailed(args as OperationFailedResultArgs);
            _projectResultTypeMapper = new Dictionary<string, Action<OperationResultArgs>> {
                {"OperationCompletedResultArgs",  OnOperationCompleted_Handler},
                {"OperationSkippedResultArgs",  OnOperationSkipped_Handler},
                {"OperationFailedResultArgs",  OnOperationFailed_Handler }
            };
        }

        public void BeginWorkflow()
        {
            // Execution is synchronous and recursive: this call returns only after the whole chain
            // has finished, or never returns because the failure path exited the process.
            _currentOperation = _initialOperation(_currentContext);
            HandleOperationResult(_currentOperation.Execute());
        }

        public virtual void InitializeTempDirectory()
        { }
        public void OnOperationCompleted(OperationCompletedResultArgs args)
        {
            if (args.ShouldUpdateStatus)
            {
                _operationWorkflowInteractor.SetProjectStatus(args.StatusCode);
                UpdateProjectStatus(args.StatusCode);
            }
            _nextOperation = args.NextOperation;
            StartNextOperation(_nextOperation);
        }

        public void OnOperationSkipped(OperationSkippedResultArgs args)
        {
            _nextOperation = args.NextOperation;
            StartNextOperation(_nextOperation);
        }

        public void OnOperationFailed(OperationFailedResultArgs args)
        {
            // Cleanup runs first because OnWorkflowFailed ends the process and nothing placed
            // after it would execute.
            CleanUpWorkspace();
            OnWorkflowFailed(args);
        }
        public virtual void OnWorkflowCompleted()
        { }
        public void OnWorkflowFailed(OperationFailedResultArgs args)
        {
            Log.Instance.Debug("OnOperationFailed : " + args.StatusCode + " Message: " + args.Message);
            if (args.ShouldUpdateStatus)
            {
                _operationWorkflowInteractor.SetProjectStatus(args.StatusCode);
                UpdateProjectStatus(args.StatusCode);
            }
            Log.Instance.Debug("Exiting application");
            // The status text loses its "OPERATION_STATUS_CODE_" prefix, e.g. a value named
            // OPERATION_STATUS_CODE_FAILED is written as "FAILED".
            OutputResultObject resultObject = new OutputResultObject
            {
                Status = args.StatusCode.ToString().Replace("OPERATION_STATUS_CODE_", ""),
                Message = args.Message
            };
            string outputFileName = "results_" + _operationRequestTimeStamp + ApplicationConstants.JSON_FILE_EXTENSION;
            WriteResultContent(resultObject, outputFileName);
            // In quiet mode WriteResultContent has already printed the JSON, so the plain message
            // is printed only outside quiet mode.
            if (!(_operationWorkflowInteractor.GetQuietModeUserPreference()))
            {
                if (!string.IsNullOrEmpty(args.Message))
                {
                    Console.WriteLine(args.Message);
                }
            }
            // The exit code is the numeric value of the status enum, which is what callers of the
            // executable receive.
            Environment.Exit((int)args.StatusCode);
        }
        public abstract void UpdateProjectStatus(OperationStatusCode currentProjectStatus);
        public abstract IOperation GetProjectStatusUpdateOperation();
        public virtual void CleanUpWorkspace()
        { }
        private void StartNextOperation(Func<OperationWorkflow, IOperation> nextOperation)
        {
            // A null factory marks the end of the chain, and cleanup runs before the completion
            // hook.
            if (nextOperation == null)
            {
                CleanUpWorkspace();
                OnWorkflowCompleted();
                return;
            }
            _currentOperation = nextOperation(_currentContext);
            HandleOperationResult(_currentOperation.Execute());
        }

        protected void WriteResultContent(OutputResultObject resultObject, string OutputFileName)
        {
            string jsonString = JsonConvert.SerializeObject(resultObject, Formatting.Indented);
            // Quiet mode sends the JSON to standard output and writes no file. Otherwise the file
            // goes to the output folder, or, when that folder is null, to a path relative to the
            // current working directory.
            if (_operationWorkflowInteractor.GetQuietModeUserPreference())
            {
                Console.WriteLine(jsonString);
                return;
            }
            string projectFolderPath = _operationWorkflowInteractor.GetOutputFolderPath();
            if (projectFolderPath != null)
                OutputFileName = Path.Combine(projectFolderPath, OutputFileName);
            File.WriteAllText(OutputFileName, jsonString);
        }

        public void HandleOperationResult(OperationResultArgs operationResult)
        {
            _projectResultTypeMapper[ApplicationUtils.getTypeAsString(operationResult)](operationResult);
        }
    }
}
