/*
 * Sets up the dataset download run. The command-line options are wrapped in a params object and
 * given to a repository, which the interactor holds and the strategy reads through. The run begins
 * with an authentication operation. Project status updates are not supported here, so both status
 * methods throw NotSupportedException.
 */
using POSPacUploader.CommandLineInputHandling;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.OperationControl.Operations;
using POSPacUploader.OperationControl.Repositories;
using POSPacUploader.OperationControl.Strategies;
using System;

namespace POSPacUploader.OperationControl.OperationWorkflows
{
    class DatasetDownloadWorkflow : OperationWorkflow
    {
        public DatasetDownloadWorkflow(DatasetDownloadWorkflowCmdLineOptions workflowOptions)
        {
            DatasetDownloadWorkflowParams workflowParams = new DatasetDownloadWorkflowParams
            {
                CommandLineParams = workflowOptions
            };

            // The interactor gets its repository before the strategy is built, because the
            // strategy receives this same interactor instance and operations later copy both from
            // this context.
            _operationWorkflowInteractor = new OperationWorkflowInteractor();
            _operationWorkflowInteractor.SetRepository(new DatasetDownloadWorkflowRepository(workflowParams));
            _operationWorkflowStrategy = new DatasetDownloadWorkflowStrategy(_operationWorkflowInteractor);
            _currentContext = this;
            _initialOperation = context => new AuthenticationOperation(context);
        }

        public override IOperation GetProjectStatusUpdateOperation()
        {
            throw new NotSupportedException();
        }

        public override void UpdateProjectStatus(OperationStatusCode currentProjectStatus)
        {
            throw new NotSupportedException();
        }
    }
}
