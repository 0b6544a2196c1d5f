/*
 * Decides which dataset download operations to skip, looked up by operation type name.
 * Authentication is skipped when the interactor already held an access token at construction. The
 * project detail query, status query and download always run.
 */
using POSPacUploader.OperationControl.Models;
using System;
using System.Collections.Generic;

namespace POSPacUploader.OperationControl.Strategies
{
    class DatasetDownloadWorkflowStrategy : IOperationWorkflowStrategy
    {
        private string _accessToken;
        /// <summary>
        /// An operation name missing from this table makes skipOperation throw
        /// KeyNotFoundException.
        /// </summary>
        Dictionary<String, Func<bool>> workFlowOperations;
        public DatasetDownloadWorkflowStrategy(OperationWorkflowInteractor _interactor)
        {
            _accessToken = _interactor.GetAccessToken();
            workFlowOperations = new Dictionary<string, Func<bool>>
            {
                { "AuthenticationOperation", ()=> { return !(string.IsNullOrEmpty(_accessToken)); } },
                { "QueryCompleteProjectDetailsOperation", ()=> { return false; } },
                { "QueryProjectStatusOperation", ()=> { return false; } },
                { "DownloadDatasetOperation", ()=>  { return false; } }
            };
        }
        public bool skipOperation(string operationType)
        {
            return workFlowOperations[operationType]();
        }
    }
}
