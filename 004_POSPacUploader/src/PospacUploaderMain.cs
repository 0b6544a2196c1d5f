/*
 * Starts the command-line uploader. Main hooks unhandled-exception logging and loads the log4net
 * settings. BootstrapPOSPacUploader then ensures the application directory exists, parses and
 * validates the arguments, optionally silences console logging, builds the matching workflow,
 * prepares its temp directory and runs it. Bootstrap returns false for bad arguments or when no
 * workflow is built, and true once the workflow has begun.
 */
using CommandLine;
using POSPacUploader.OperationControl;
using POSPacUploader.OperationControl.Interfaces;
using System;
using System.IO;
using System.Reflection;
using POSPacUploader.Utils;
using POSPacUploader.Models;
using log4net.Config;
using POSPacUploader.CommandLineInputHandling;

namespace POSPacUploader
{
    public class PospacUploaderMain
    {

        public static void Main(string[] args)
        {
            try
            {
                // Hooked first, so exceptions escaping on any thread from here on are logged; the
                // handler only logs and cannot keep the process alive.
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                // The config file is located next to the executing assembly, not in the working
                // directory, so launching from another folder still finds it.
                XmlConfigurator.Configure(new FileInfo(Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "log4net.config")));
                BootstrapPOSPacUploader(args);
            }
            catch (Exception ex)
            {
                Log.Instance.Error("Exception Occured. " + ex);
            }
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Log.Instance.Error("Unhandled Exception. " + e.ExceptionObject.ToString());
        }

        /// <summary>
        /// Start processing the program
        /// Returns true or false depending on if the Cmd Line Options entered are correct or not
        /// </summary>
        public static bool BootstrapPOSPacUploader(string[] args)
        {
            // Create Application Directory if it doesn't already exist
            string applicationDirectoryPath = ApplicationUtils.GetApplicationDirectory();
            if (!Directory.Exists(applicationDirectoryPath))
            {
                Directory.CreateDirectory(applicationDirectoryPath);
            }

            // Parse Command Line Arguments
            CommandLineInputHandler cmdLineInputHandler = new CommandLineInputHandler();
            POSPacCmdLineOptions readCmdLineOptions;
            try
            {
                readCmdLineOptions = cmdLineInputHandler.ValidateInputArgs(args);
            }
            catch (Exception ex)
            {
                // readme.txt is read from the assembly folder; if it is missing, ReadAllText
                // throws out of this catch and Main's catch logs the exception instead of printing
                // usage.
                string usageString = File.ReadAllText(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "readme.txt"));
                Log.Instance.Error("Exception occured while validating the Input Args. " + ex.Message);
                Console.WriteLine(usageString);
                return false;
            }

            // This is checked only after parsing, so validation errors above still reach the
            // console.
            if(readCmdLineOptions.QuietMode)
            {
                Log.CloseConsoleLogAppender();
            }

            OperationWorkflowBuilder operationWorkflowBuilder = new OperationWorkflowBuilder();

            IOperationWorkflow operationWorkflow = operationWorkflowBuilder.BuildOperationWorkflow(readCmdLineOptions);
            // A null workflow ends with false before any temp directory is created.
            if (operationWorkflow == null)
                return false;

            // The temp directory is set up before the workflow begins.
            operationWorkflow.InitializeTempDirectory();
            operationWorkflow.BeginWorkflow();
            return true;
        }
    }
}
