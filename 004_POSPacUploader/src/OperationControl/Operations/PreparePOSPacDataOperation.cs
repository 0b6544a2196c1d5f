using POSPacUploader.EventArguments;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.Utils;
using System;
using System.IO;

namespace POSPacUploader.OperationControl.Operations
{
    /// <summary>
    /// Extracts the zipped POSPac data of an existing project beside the zip into "&lt;project id&gt; - Extracted"
    /// and makes the .posbat found inside the posbat of the workflow.
    /// </summary>
    public class PreparePOSPacDataOperation : BaseOperation
    {
        public PreparePOSPacDataOperation(OperationWorkflow context)
        {
            _operationWorkflowStrategy = context._operationWorkflowStrategy;
            _operationWorkflowInteractor = context._operationWorkflowInteractor;
        }

        public override OperationResultArgs Execute()
        {
            _nextOperation = (context) => { return new POSBatGenerationOperation(context); };

            if (CanSkipOperation(ApplicationUtils.getTypeAsString(this)))
                return GetOperationSkippedArgs();

            Log.Instance.Debug("Starting PreparePOSPacDataOperation");
            Log.Instance.Info("Extracting POSPac data...");
            try
            {
                string zipPath = Path.GetFullPath(_operationWorkflowInteractor.GetPOSPacDataZipPath());
                string extractedPath = Path.Combine(Path.GetDirectoryName(zipPath), _operationWorkflowInteractor.GetProjectID() + ApplicationConstants.DATASET_FOLDER_SUFFIX);
                if (!_operationWorkflowInteractor.GetCompressionHelper().DecompressZipFile(zipPath, extractedPath))
                    return GetFailedArgs("POSPac data could not be extracted from " + zipPath);

                string[] posbatFiles = _operationWorkflowInteractor.GetFileSystemHelper().FindFileWithPatternOrExtension(extractedPath, "*.posbat");
                foreach (string folder in Directory.GetDirectories(extractedPath))
                {
                    if (posbatFiles.Length > 0)
                        break;
                    posbatFiles = _operationWorkflowInteractor.GetFileSystemHelper().FindFileWithPatternOrExtension(folder, "*.posbat");
                }
                if (posbatFiles.Length == 0)
                    return GetFailedArgs("No POSBAT file found in " + zipPath);

                _operationWorkflowInteractor.SetPOSBatPath(posbatFiles[0]);
                return new OperationCompletedResultArgs()
                {
                    ShouldUpdateStatus = true,
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_PREPARE_DATA_SUCCEEDED,
                    NextOperation = _nextOperation
                };
            }
            catch (Exception e)
            {
                Log.Instance.Error("Caught exception in PreparePOSPacDataOperation \n " + e);
                return GetFailedArgs(e.Message);
            }
        }

        private OperationFailedResultArgs GetFailedArgs(string message)
        {
            return new OperationFailedResultArgs() { StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_PREPARE_DATA_FAILED, Message = message, ShouldUpdateStatus = true };
        }
    }
}
