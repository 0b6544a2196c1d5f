namespace POSPacUploader.OperationControl.Models
{
    /// <summary>
    /// Contains the input and output project data set paths
    /// </summary>
    public class ProjectDatasetsPathObject
    {
        //Path of the project input dataset
        public string InputDatasetPath { get; set; }

        //Path of the project output dataset
        public string OutputDatasetPath { get; set; }

        //Path of the project Execution dataset
        public string ExecutionDatasetPath { get; set; }
    }
}
