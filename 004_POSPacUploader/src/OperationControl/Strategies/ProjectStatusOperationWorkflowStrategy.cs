/*
 * Skips authentication in the project status workflow when an access token was available at
 * construction, and never skips the status query.
 */
using POSPacUploader.OperationControl.Models;
using System;
using System.Collections.Generic;

namespace POSPacUploader.OperationControl.Strategies
{
    class ProjectStatusOperationWorkflowStrategy : IOperationWorkflowStrategy
    {
        private string _accessToken;
        Dictionary<String, Func<bool>> workFlowOperations;
        public ProjectStatusOperationWorkflowStrategy(OperationWorkflowInteractor _interactor)
        {
            // The token is read only once, so a token obtained later in the run does not change
            // the decision.
            _accessToken = _interactor.GetAccessToken();
            workFlowOperations = new Dictionary<string, Func<bool>>
            {
                { "AuthenticationOperation", ()=> { return !(string.IsNullOrEmpty(_accessToken)); } },
                { "QueryProjectStatusOperation", ()=> { return false; } }
            };
        }
        public bool skipOperation(string operationType)
        {
            return workFlowOperations[operationType]();
        }
    }
}
