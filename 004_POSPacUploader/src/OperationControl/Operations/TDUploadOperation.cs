/*
 * Uploads the compressed project archive by handing it, the upload parameters file and the
 * quiet-mode preference to a TDUpload process supplied by the protocol object. Both files must
 * exist before the process is started. Otherwise, or when the process reports FAILURE, the
 * operation fails with a generic message. Every returned result sets ShouldUpdateStatus true and
 * carries no next operation.
 */
using System;
using System.IO;
using POSPacUploader.EventArguments;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.OperationControl.Models.OperationResultObjects;
using POSPacUploader.OperationControl.Interfaces;

namespace POSPacUploader.OperationControl.Operations
{
    public class TDUploadOperation : BaseOperation
    {
        /// <summary>
        /// Joins the upload and compression protocols, so one object gives both the parameters file
        /// path and the archive name. It adds the process to run and the quiet-mode flag.
        /// </summary>
        public interface ITDUploadOperationProtocol : IProjectUploadProtocol, IProjectCompressionProtocol
        {
            ITDUploadProcess GetTDUploadProcess();
            bool GetQuietModeUserPreference();
        }

        private ITDUploadOperationProtocol _tdUploadOperationProtocol;

        public TDUploadOperation(ITDUploadOperationProtocol tduploadOperationProtocol)
        {
            if (tduploadOperationProtocol == null)
            {
                throw new ArgumentNullException("TDUploadOperationProtocol is null");
            }
            _tdUploadOperationProtocol = tduploadOperationProtocol;
        }

        public override OperationResultArgs Execute()
        {
            Log.Instance.Debug("Starting TDUploadOperation");

            // A missing file yields the same message as a failed upload, so the two cases cannot
            // be told apart from the result.
            if (!File.Exists(_tdUploadOperationProtocol.GetUploadParametersFilePath()) || !File.Exists(_tdUploadOperationProtocol.GetCompressedArchiveFileName()))
            {
                return new OperationFailedResultArgs()
                {
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_TDUPLOAD_FAILED,
                    Message = "TDUpload operation failed",
                    ShouldUpdateStatus = true
                };
            }

            // The protocol getters are called again rather than cached. No try block surrounds
            // this call, so an exception from the process propagates out of Execute.
            TDUploadResult tdUploadResult = _tdUploadOperationProtocol.GetTDUploadProcess().ExecuteTDUploadProcess(_tdUploadOperationProtocol.GetUploadParametersFilePath(),
                                                                                                                    _tdUploadOperationProtocol.GetCompressedArchiveFileName(),
                                                                                                                    _tdUploadOperationProtocol.GetQuietModeUserPreference());
            // Only an explicit FAILURE status fails; any other status is treated as success.
            if (tdUploadResult.Status == TDUploadStatus.FAILURE)
            {
                return new OperationFailedResultArgs()
                {
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_TDUPLOAD_FAILED,
                    Message = "TDUpload operation failed",
                    ShouldUpdateStatus = true
                };
            }

            return new OperationCompletedResultArgs()
            {
                ShouldUpdateStatus = true,
                StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_TDUPLOAD_SUCCEEDED
            };
        }
    }
}
