/*
 * Packs a project into a tar.gz archive by running the bundled tdcompress executable on an
 * instruction JSON file, then records the archive's size through the protocol object. The protocol
 * supplies both the instruction JSON path and the archive file name. The constructor rejects a
 * null protocol or an archive name not ending in tar.gz. Success of the tool run is judged only by
 * whether it wrote anything to standard error.
 */
using System;
using POSPacUploader.EventArguments;
using POSPacUploader.OperationControl.Models;
using System.Reflection;
using System.IO;
using System.Diagnostics;

namespace POSPacUploader.OperationControl.Operations
{
    public class TDCompressOperation : BaseOperation
    {
        /// <summary>
        /// Combines the compression and instruction-JSON protocols and adds a setter through which
        /// the operation hands back the archive's byte length.
        /// </summary>
        public interface ITDCompressOperationProtocol : IProjectCompressionProtocol, IInstructionJsonProtocol
        {
            void SetProjectArchiveFileSize(long fileSize);
        }

        private ITDCompressOperationProtocol _tdcompressOperationProtocol;

        public TDCompressOperation(ITDCompressOperationProtocol tdcompressOperationProtocol)
        {
            if (tdcompressOperationProtocol == null)
            {
                throw new ArgumentNullException("TDCompressOperationProtocol is null");
            }

            // The check is case-insensitive, so a name like Project.TAR.GZ passes. It runs once at
            // construction, while Execute reads the name again on each use.
            if (!tdcompressOperationProtocol.GetCompressedArchiveFileName().EndsWith("tar.gz", StringComparison.InvariantCultureIgnoreCase))
            {
                throw new ArgumentException("Archive filename should have extension tar.gz");
            }
            _tdcompressOperationProtocol = tdcompressOperationProtocol;
        }

        public override OperationResultArgs Execute()
        {
            Log.Instance.Debug("Starting TDCompressOperation");
            Log.Instance.Info("Compressing project...");

            // A missing instruction JSON fails before the tool is run. This is the only failure
            // path that does not set ShouldUpdateStatus.
            if (!File.Exists(_tdcompressOperationProtocol.GetInstructionJsonPath()))
            {
                return new OperationFailedResultArgs()
                {
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_TDCOMPRESS_FAILED,
                    Message = "File not found - " + _tdcompressOperationProtocol.GetInstructionJsonPath()
                };
            }

            try
            {
                if (ExecuteTDCompress())
                {
                    // The size is read from the archive file after the tool exits. If the tool
                    // wrote nothing to standard error but also created no file, FileInfo.Length
                    // throws and the catch returns TDCOMPRESS_FAILED.
                    FileInfo compressedZip = new FileInfo(_tdcompressOperationProtocol.GetCompressedArchiveFileName());
                    _tdcompressOperationProtocol.SetProjectArchiveFileSize(compressedZip.Length);
                    return new OperationCompletedResultArgs()
                    {
                        ShouldUpdateStatus = true,
                        StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_TDCOMPRESS_SUCCEEDED
                    };
                }
                else
                {
                    return new OperationFailedResultArgs()
                    {
                        StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_TDCOMPRESS_FAILED,
                        Message = "Error in compressing project data",
                        ShouldUpdateStatus = true
                    };
                }
            }
            catch (Exception e)
            {
                Log.Instance.Error("Caught exception in TDCompressOperation \n " + e?.ToString());
                return new OperationFailedResultArgs()
                {
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_TDCOMPRESS_FAILED,
                    Message = e.Message,
                    ShouldUpdateStatus = true
                };
            }
        }

        private bool ExecuteTDCompress()
        {
            // The tool is looked up under Executables\tdcompress beside the running assembly's
            // location, and the full path is then wrapped in double quotes.
            string tdCompressExecutablePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Executables\\tdcompress\\tdcompress.exe");
            tdCompressExecutablePath = "\"" + tdCompressExecutablePath + "\"";

            using System.Diagnostics.Process process = new System.Diagnostics.Process();
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
            startInfo.FileName = tdCompressExecutablePath;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // The instruction JSON is passed with -i and the archive name with -f, each quoted; -P
            // is passed as is.
            startInfo.Arguments = "-i \"" + _tdcompressOperationProtocol.GetInstructionJsonPath() + "\" -f \"" + _tdcompressOperationProtocol.GetCompressedArchiveFileName() + "\" -P";
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardError = true;
            startInfo.RedirectStandardOutput = true;

            process.StartInfo = startInfo;
            process.Start();
            // Standard output is drained asynchronously while standard error is read to the end,
            // so neither redirected pipe can fill up and stall the child process while the other
            // is being read.
            var stdoutReader = process.StandardOutput.ReadToEndAsync();
            string stderr = process.StandardError.ReadToEnd();
            string stdout = stdoutReader.Result;
            process.WaitForExit();
            // Any text on standard error counts as failure, even a warning, and the exit code is
            // not consulted.
            if (!string.IsNullOrEmpty(stderr))
            {
                return false;
            }

            return true;
        }
    }
}
