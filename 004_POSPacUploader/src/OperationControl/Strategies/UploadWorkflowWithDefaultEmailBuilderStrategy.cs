/*
 * Builds an upload workflow for options without an email. It copies the
 * UploadWorkflowCmdLineOptions properties into a custom-email options object and then sets
 * NotificationEmail to the default client address.
 */
using POSPacUploader.CommandLineInputHandling;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.OperationWorkflows;

namespace POSPacUploader.OperationControl.Strategies
{
    class UploadWorkflowWithDefaultEmailBuilderStrategy : IOperationWorkflowBuilderStrategy
    {
        public IOperationWorkflow ReturnOperationWorkflow(POSPacCmdLineOptions options)
        {
            UploadWorkflowWithCustomEmailCmdLineOptions customEmailOptions = new UploadWorkflowWithCustomEmailCmdLineOptions();
            // Because the copy uses reflection, properties later added to
            // UploadWorkflowCmdLineOptions are carried over without changes here.
            foreach (var property in typeof(UploadWorkflowCmdLineOptions).GetProperties())
            {
                property.SetValue(customEmailOptions, property.GetValue(options));
            }
            customEmailOptions.NotificationEmail = ApplicationConstants.DEFAULT_CLIENT_EMAIL;
            return new UploadOperationWorkflow(customEmailOptions);
        }
    }
}
