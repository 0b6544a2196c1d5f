/*
 * Bundles a project's details result, its processing results and its SbetStats into one object
 * that can be passed around whole.
 */
using POSPacUploader.API.Models.APIResultObjects;

namespace POSPacUploader.OperationControl.Models
{
    internal class CompleteProjectDetailsObject
    {
        public GetCompleteProjectDetailsResult CompleteProjectDetails { get; set; }

        public ProjectProcessingResult ProjectProcessingResults { get; set; }

        public SbetStats SbetStats { get; set; }
    }
}
