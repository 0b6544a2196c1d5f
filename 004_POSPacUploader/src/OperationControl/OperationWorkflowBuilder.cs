/*
 * Chooses a workflow from the runtime type of the parsed command-line options by looking up the
 * type-name string in a table of builder-strategy factories. The chosen strategy then constructs
 * the workflow. Null options throw ArgumentNullException. Any failure during lookup or
 * construction, including an unknown options type, is logged and returned as null, so a null
 * result means no workflow could be built.
 */
using POSPacUploader.CommandLineInputHandling;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.OperationWorkflows;
using POSPacUploader.OperationControl.Strategies;
using POSPacUploader.Utils;
using System;
using System.Collections.Generic;

namespace POSPacUploader.OperationControl
{
    public class OperationWorkflowBuilder
    {
        public IOperationWorkflow BuildOperationWorkflow(POSPacCmdLineOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException("CmdLineOptions is null");
            }

            // Each entry is a factory lambda, so only the strategy matching the options type is
            // instantiated; the table is rebuilt on every call.
            Dictionary<string, Func<IOperationWorkflowBuilderStrategy>> WorkflowOptionsMapper = 
                new Dictionary<string, Func<IOperationWorkflowBuilderStrategy>>
            {
                {"VersionWorkflowCmdLineOptions", ()=> { return new VersionWorkflowBuilderStrategy(); } },
                {"UploadWorkflowWithCustomEmailCmdLineOptions", ()=> { return new UploadWorkflowWithCustomEmailBuilderStrategy(); } },
                {"UploadWorkflowWithDefaultEmailCmdLineOptions", ()=> { return new UploadWorkflowWithDefaultEmailBuilderStrategy(); } },
                {"ProjectStatusWorkflowCmdLineOptions", ()=> { return new ProjectStatusWorkflowBuilderStrategy(); }},
                {"InstructionJSONGenerationWorkflowCmdLineOptions", ()=> { return new InstructionJSONGenerationWorkflowBuilderStrategy(); }},
                {"DatasetDownloadWorkflowCmdLineOptions", ()=> { return new DatasetDownloadWorkflowBuilderStrategy(); }}
            };
            try
            {
                string cmdLineOptionsType = ApplicationUtils.getTypeAsString(options);
                return WorkflowOptionsMapper[cmdLineOptionsType]().ReturnOperationWorkflow(options);
            }
            catch(Exception e)
            {
                Log.Instance.Error("Unhandled Exception. "+ e.ToString());
                return null;
            }
            
        }
        
    }
}
