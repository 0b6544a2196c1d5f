/*
 * Reports that PosbatParseOperation, QAQCOperation and InstructionJsonBuildOperation are never
 * skipped; any other operation name throws KeyNotFoundException when looked up.
 */
using POSPacUploader.OperationControl.Models;
using System;
using System.Collections.Generic;

namespace POSPacUploader.OperationControl.Strategies
{
    class InstructionJSONGenerationWorkflowStrategy : IOperationWorkflowStrategy
    {
        Dictionary<String, Func<bool>> workFlowOperations;
        /// <summary>
        /// No interactor is taken because none of the decisions depends on run state.
        /// </summary>
        public InstructionJSONGenerationWorkflowStrategy()
        {
            workFlowOperations = new Dictionary<string, Func<bool>>
            {
                { "PosbatParseOperation", ()=> { return false; } },
                { "QAQCOperation", ()=> { return false; } },
                { "InstructionJsonBuildOperation", ()=> { return false; } }
            };
        }
        public bool skipOperation(string operationType)
        {
            return workFlowOperations[operationType]();
        }
    }
}
