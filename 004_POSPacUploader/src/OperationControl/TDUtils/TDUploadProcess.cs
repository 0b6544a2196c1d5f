/*
 * Runs the bundled tdupload executable with the parameters path, followed by the project archive
 * after an "--upload-file" flag. It waits for the tool to exit and maps the exit code to a success
 * or failure result. On failure, the result message is whatever the tool wrote to standard error.
 */
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.OperationControl.Models.OperationResultObjects;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace POSPacUploader.OperationControl.TDUtils
{
  public class TDUploadProcess: ITDUploadProcess
  {
    public TDUploadResult ExecuteTDUploadProcess(string uploadParametersPath, string projectTarFilePath, bool quietMode )
    {
      TDUploadResult uploadResult = new TDUploadResult();
      string applicationPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
      string tdUploadPath = Path.Combine(applicationPath, "Executables\\tdupload\\tdupload.exe");
      using System.Diagnostics.Process commandExecuteProcess = new System.Diagnostics.Process();
      // Standard output is redirected only in quiet mode; otherwise the tool writes to the
      // application's own console.
      commandExecuteProcess.StartInfo = new ProcessStartInfo
      {
        FileName = tdUploadPath,
        WindowStyle = ProcessWindowStyle.Hidden,
        ArgumentList = { uploadParametersPath, "--upload-file", projectTarFilePath },
        UseShellExecute = false,
        RedirectStandardError = true,
        RedirectStandardOutput = quietMode
      };
      Log.Instance.Debug("Starting TDUpload process");
      commandExecuteProcess.Start();
      if (quietMode)
      {
        commandExecuteProcess.BeginOutputReadLine();
      }
      // Standard error is read to the end before WaitForExit, so the process cannot block on a
      // full error pipe.
      string processStdError = commandExecuteProcess.StandardError.ReadToEnd();
      commandExecuteProcess.WaitForExit();
      
      if (commandExecuteProcess.ExitCode != 0)
      {
        Log.Instance.Error("TDUpload failed \n" + processStdError);
        uploadResult.Status = TDUploadStatus.FAILURE;
        uploadResult.Message = processStdError;
      }
      else
      {
        Log.Instance.Debug("TDUpload succeeded");
        uploadResult.Status = TDUploadStatus.SUCCESS;
        uploadResult.Message = "Upload successful";
      }
      return uploadResult;
    }

  }
}
