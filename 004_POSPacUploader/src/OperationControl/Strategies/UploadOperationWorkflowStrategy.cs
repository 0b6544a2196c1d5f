/*
 * Decides, per operation type name, which steps of the upload workflow to skip. It uses values
 * captured from the interactor at construction together with mode checks made at call time.
 * Parsing, QAQC, project update, the signed URL step and the start and finish upload steps always
 * run. The other steps depend on whether a project ID, access token, zip path or parameters JSON
 * was supplied, and on RTX or extract-only mode.
 */
using POSPacUploader.OperationControl.Models;
using System;
using System.Collections.Generic;

namespace POSPacUploader.OperationControl.Strategies
{
    class UploadOperationWorkflowStrategy : IOperationWorkflowStrategy
    {
        private string _projectId;
        private string _accessToken;
        private string _projectZipPath;
        private string _projectJsonPath;
        Dictionary<String, Func<bool>> workFlowOperations;
        public UploadOperationWorkflowStrategy(OperationWorkflowInteractor _interactor)
        {
            // These four values are read only once, whereas the RTX and extract-only flags are
            // queried again on every skipOperation call.
            _projectId = _interactor.GetProjectID();
            _accessToken = _interactor.GetAccessToken();
            _projectZipPath = _interactor.GetPOSPacDataZipPath();
            _projectJsonPath = _interactor.GetProjectParamsJsonPath();
            // Example: an existing project ID skips CreateProjectOperation;
            // PreparePOSPacDataOperation runs only when both a project ID and a zip path are
            // given; an empty parameters JSON path skips POSBatGenerationOperation.
            workFlowOperations = new Dictionary<string, Func<bool>>
            {
                { "PosbatParseOperation", ()=> { return false; } },
                { "QAQCOperation", ()=> { return false; } },
                { "PositionFileParseOperation", ()=> { return _interactor.IsRTXMode(); } },
                { "UpdateProjectOperation", ()=> { return false; } },
                { "UpdateProjectFeatureOperation", ()=> { return _interactor.IsRTXMode() || _interactor.IsExtractOnly(); } },
                { "CheckEntitlementOperation", ()=> { return _interactor.IsRTXMode() || _interactor.IsExtractOnly(); } },
                { "GetSignedUrlOperation", ()=> { return false; } },
                { "StartUploadOperation", ()=>  { return false; } },
                { "FinishUploadOperation", ()=> { return false; } },
                { "POSBatGenerationOperation", ()=> { return string.IsNullOrEmpty(_projectJsonPath);}  },
                { "CreateProjectOperation", ()=> { return !(string.IsNullOrEmpty(_projectId)); } },
                { "PreparePOSPacDataOperation", ()=> { return string.IsNullOrEmpty(_projectId) || string.IsNullOrEmpty(_projectZipPath); }},
                { "AuthenticationOperation", ()=> { return !(string.IsNullOrEmpty(_accessToken)); } }
            };
        }
        public bool skipOperation(string operationType)
        {
            return workFlowOperations[operationType]();
        }
    }
}
