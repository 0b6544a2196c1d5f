using System;
using POSPacUploader.API;
using POSPacUploader.API.Interfaces;
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.OperationControl.Repositaries;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.Models.OperationResultObjects;
using POSPacUploader.POSBatFileGeneration.Models;
using POSPacUploader.Utils;
using POSPacUploader.Utils.Interfaces;
using Batch = POSPacUploader.Batch;
using Extract = POSPacUploader.Extract;
using System.IO;
using POSPacUploader.OperationControl.OperationUtils;
using POSPacUploader.OperationControl.TDUtils;
using POSPacUploader.OperationControl.Models;

namespace POSPacUploader.OperationControl
{
    public class OperationWorkflowInteractor
    {
        OperationWorkflowRepositary _repositary;

        public OperationWorkflowInteractor()
        {

        }

        public void SetRepositary(OperationWorkflowRepositary repositary)
        {
            _repositary = repositary;
        }

        protected bool IsPositionFileInRinexFormat()
        {
            using (StreamReader sr = new StreamReader(_repositary.GetPosbat().POSBatch.Project.Extract?.FirstPosFile))
            {
                string line = sr.ReadLine();
                return line.Contains("RINEX");
            }
        }

        public bool IsRTXMode()
        {
			return _repositary.GetPosbat().POSBatch.Project.ComputeRTXCoordinates != null;
        }

        public bool IsExtractOnly()
        {
			return _repositary.GetPosbat().POSBatch.Project.Process == null;
        }

		public void SetClientID(string clientId){
			_repositary.SetClientID (clientId);
		}

		public string GetClientID(){
			return _repositary.GetClientID ();
		}

		public string GetClientSecret(){
			return _repositary.GetClientSecret ();
		}

		public void SetAccessToken(string accessToken){
			_repositary.SetAccessToken (accessToken);
		}

		public void SetExpirationTime(long expires){
			_repositary.SetExpirationTime (expires);
		}

        public IAuthenticationAPI GetAuthenticationAPI(){
			return _repositary.GetAuthenticationAPI ();
		}

        public string GetPOSBatPath()
        {
            return _repositary.GetPOSBatPath();
        }

		public void SetPosbatProject(Posbat project){
			_repositary.SetPosbatProject (project);
		}

		public Posbat GetPosbat () {
			var posbat = _repositary.GetPosbat ();
			if (posbat == null) {
				var posBatToSave = new Posbat {
					POSBatch = new Batch {
						Project = new POSPacUploader.Project {
							Name = "Project_" + DateTime.Now.ToString ("yyyyMMddHHmmss"),
							Kernel = string.Empty,
							Extract = new Extract (),
							Process = new Process (),
							Export = new POSPacUploader.Export[]{ },
							Reports = new Reports {
								ReportDef = new ReportDef ()
							}
						}
					}
				};
				posbat = posBatToSave;
			}
			return posbat;
		}

		public POSPacUploader.OperationControl.Models.OperationResultObjects.PositionFileParseResult GetPositionFileParseResult ()
		{
			return _repositary.GetPositionFileParseResult ();
		}

        public string GetPositionFilePath()
        {
            return _repositary.GetPosbat().POSBatch.Project.Extract?.FirstPosFile;
        }

        public POSPacUploader.OperationControl.Interfaces.IPositionFileParser GetPositionFileParser()
        {
            if (Path.GetExtension(_repositary.GetPosbat().POSBatch.Project.Extract?.FirstPosFile).StartsWith(".t0",
                    StringComparison.InvariantCultureIgnoreCase))
            {
                return new T0XFileParser();
            }
            else if (this.IsPositionFileInRinexFormat())
                return new RinexFileParser();
            else
                return new POSFileParser();
        }

		public void SetPositionFileParseResult (POSPacUploader.OperationControl.Models.OperationResultObjects.PositionFileParseResult positionFileParseResult){
			_repositary.SetPositionFileParseResult (positionFileParseResult);
		}

		public string GetAccessToken(){
			return _repositary.GetAccessToken ();
		}

		public string GetProjectID(){
			return _repositary.GetProjectID ();
		}

		public ICreateProjectAPI GetCreateProjectAPI(){
			return _repositary.GetCreateProjectAPI ();
		}

		public string GetProjectNotificationEmail(){
			return _repositary.GetProjectNotificationEmail ();
		}

		public void SetProjectID(string projectID){
			_repositary.SetProjectID (projectID);
		}

		public string GetUserMetaInformation(){
			return _repositary.GetUserMetaInformation ();
		}

		public IStartUploadAPI GetStartUploadAPI(){
			return new StartUploadAPI (this);
		}

		public FileUrlDetails GetPosbatFileUrl(){
			return _repositary.GetPosbatFileUrl ();
		}

		public FileUrlDetails[] GetPosFilesUrls(){
			return _repositary.GetPosFilesUrls ();
		}

        public FileUrlDetails[] GetBaseFilesUrls()
        {
            return _repositary.GetBaseFilesUrls();
        }

		public FileUrlDetails[] GetPhotoIdFilesUrls()
		{
			return _repositary.GetPhotoIdFilesUrls();
		}

		public FileUrlDetails[] GetLidarFilesUrls(){
			return _repositary.GetLidarFilesUrls ();
		}

		public FileUrlDetails[] GetCustomFilesUrls(){
			return _repositary.GetCustomFilesUrls ();
		}

		public string GetPosFilesPath(){
			return _repositary.GetPosFilesPath ();
		}

		public string[] GetBaseFilesPath(){
			return _repositary.GetBaseFilesPath ();
		}

		public string[] GetPhotoIdFilesPath(){
			return _repositary.GetPhotoIdFilesPath ();
		}

		public string[] GetLidarFilesPath(){
			return _repositary.GetLidarFilesPath ();
		}

		public string[] GetCustomFilesPath(){
			return _repositary.GetCustomFilesPath ();
		}

		public IFinishUploadAPI GetFinishUploadAPI(){
			return _repositary.GetFinishUploadAPI ();
		}

		public string GetCompressedArchiveFileName(){
			return _repositary.GetCompressedArchiveFileName ();
		}

		public string GetUploadParametersFilePath(){
			return _repositary.GetUploadParametersFilePath ();
		}

		public void SetProjectArchiveFileSize(long fileSize){
			_repositary.SetProjectArchiveFileSize (fileSize);
		}

		public ITDUploadProcess GetTDUploadProcess(){
			return _repositary.GetTDUploadProcess ();
		}

		public bool GetQuietModeUserPreference(){
			return _repositary.GetQuietModeUserPreference ();
		}

		public int GetFileSizeForMultipartUpload(){
			int fileSize = _repositary.GetFileSizeForMultipartUpload ();
			if (fileSize == 0) { fileSize = 100; }
			if (fileSize < 5) { fileSize = 5; }
			return fileSize * 1024 * 1024;
		}

		public bool GetClearInputDatasetFlag(){
			return _repositary.GetClearInputDatasetFlag ();
		}

		public void SetOutputFolderPath(string outputFolderPath){
			_repositary.SetOutputFolderPath (outputFolderPath);
		}

		public string GetOutputFolderPath(){
			return _repositary.GetOutputFolderPath ();
		}

		public string GetInstructionJsonPath(){
			return _repositary.GetInstructionJsonPath ();
		}

		public IUpdateProjectAPI GetUpdateProjectAPI(){
			return _repositary.GetUpdateProjectAPI ();
		}

		public ICreateDatasetAPI GetCreateDatasetAPI(){
			return _repositary.GetCreateDatasetAPI ();
		}

		public OperationStatusCode GetProjectStatus(){
			return _repositary.GetProjectStatus ();
		}

		public string GetProjectStatusAsString(){
			return _repositary.GetProjectStatusAsString ();
		}

		public ISetProjectStatusAPI GetSetProjectStatusAPI(){
			return _repositary.GetSetProjectStatusAPI ();
		}

		public void SetPOSBatPath(string posbatPath){
			_repositary.SetPOSBatPath (posbatPath);
		}

		public string GetPOSPacDataZipPath(){
			return _repositary.GetPOSPacDataZipPath ();
		}

		public ICompressionHelper GetCompressionHelper(){
			return new CompressionHelper ();
		}

		public IFileSystemHelper GetFileSystemHelper(){
			return new FileSystemHelper (this);
		}

		public string GetProjectParamsJsonPath(){
			return _repositary.GetProjectParamsJsonPath ();
		}

		public void SetPOSBatGenerationParams(POSBatGenerationParams posbatGenerationParams){
			_repositary.SetPOSBatGenerationParams (posbatGenerationParams);
		}

		public IFileHandler GetFileHandler () {
			return new FileHandler ();
		}

		public IDateConverter GetDateConverter () {
			return new DateConverter ();
		}

		public ILatLongConverter GetLatLongConverter () {
			return new LatLongConverter ();
		}

		public IProjectFeatureMapper GetProjectFeatureMapper () {
			return _repositary.GetProjectFeatureMapper ();
		}

		public IUpdateProjectFeatureAPI GetUpdateProjectFeatureAPI () {
			return _repositary.GetUpdateProjectFeatureAPI ();
		}

		public ICheckEntitlementAPI GetCheckEntitlementAPI () {
			return _repositary.GetCheckEntitlementAPI ();
		}

        public IGetSignedUrlsAPI GetSignedUrlsApi()
        {
            return _repositary.GetSignedUrlsApi();
        }

        public void SetPosFilesUrls(FileUrlDetails[] posfileUrls)
        {
            _repositary.SetPosFilesUrls(posfileUrls);
        }

        public void SetBaseFilesUrls(FileUrlDetails[] basefileUrls)
        {
            _repositary.SetBaseFilesUrls(basefileUrls);
        }

		public void SetPhotoIdUrls(FileUrlDetails[] photoIdUrls)
		{
			_repositary.SetPhotoIdUrls(photoIdUrls);
		}

		public void SetLidarFilesUrls(FileUrlDetails[] lidarUrls)
		{
			_repositary.SetLidarFilesUrls(lidarUrls);
		}

		public void SetCustomFilesUrls(FileUrlDetails[] customFileUrls)
        {
            _repositary.SetCustomFilesUrls(customFileUrls);
        }

        public void SetPosbatFileUrl(FileUrlDetails posbatfileUrl)
        {
            _repositary.SetPosbatFileUrl(posbatfileUrl);
        }

        public void SetPosFilesPath(string posFilesPath)
        {
            _repositary.SetPosFilesPath(posFilesPath);
        }

        public void SetBaseFilesPath(string[] baseFilesPath)
        {
            _repositary.SetBaseFilesPath(baseFilesPath);
        }

		public void SetPhotoIdFilesPath(string[] photoIdFilesPath)
		{
			_repositary.SetPhotoIdFilesPath(photoIdFilesPath);
		}

		public void SetLidarFilesPath(string[] lidarFilesPath)
		{
			_repositary.SetLidarFilesPath(lidarFilesPath);
		}

		public void SetCustomFilesPath(string[] customFilesPath)
        {
            _repositary.SetCustomFilesPath(customFilesPath);
        }

        public IGetProjectStatusAPI GetProjectStatusAPI()
        {
            return _repositary.GetProjectStatusAPI();
        }

        public IGetCompleteProjectDetailsAPI GetCompleteProjectDetailsAPI()
        {
            return _repositary.GetCompleteProjectDetailsAPI();
        }

        public IBrowseDirectoryAPI GetBrowseDirectoryAPI()
        {
            return _repositary.GetBrowseDirectoryAPI();
        }

        public void SetProjectProcessingResult(ProjectProcessingResult result)
        {
            _repositary.SetProjectProcessingResult(result);
        }

        public ProjectProcessingResult GetProjectProcessingResult()
        {
            return _repositary.GetProjectProcessingResult();
        }

        public void SetProjectStatus(OperationStatusCode status)
        {
            _repositary.SetProjectStatus(status);
        }

        public void SetProjectStatusAsString(string status)
        {
            _repositary.SetProjectStatusAsString(status);
        }

        public void SetSbetStats(SbetStats sbetstats)
        {
            _repositary.SetSbetStats(sbetstats);
        }

        public SbetStats GetSbetStats()
        {
            return _repositary.GetSbetStats();
        }
        public void SetReason(string reason)
        {
            _repositary.SetReason(reason);
        }

        public string GetReason(){
            return _repositary.GetReason();
        }

        public void SetStatusType(string statusType){
            _repositary.SetStatusType(statusType);
        }

        public string GetProjectStatusType(){
            return _repositary.GetProjectStatusType();
        }

        public void SetProjectName(string projectName){
            _repositary.SetProjectName(projectName);
        }

        public string GetProjectName() {
			return _repositary.GetProjectName();
		}

		public void SetProjectId (string id) {
			_repositary.SetProjectId (id);
		}

        public void SetProjectDatasetsPath(ProjectDatasetsPathObject datasetsPath){
            _repositary.SetProjectDatasetsPath(datasetsPath);
        }

        public ProjectDatasetsPathObject GetProjectDatasetsPath(){
            return _repositary.GetProjectDatasetsPath();
        }

        public bool GetIncludeOutputFilesFlag(){
            return _repositary.GetIncludeOutputFilesFlag();
        }
    }
}
