/*
 * Gives workflow code one access point to upload-session state. Almost every method forwards to
 * the OperationWorkflowRepository given through SetRepository, which holds credentials, tokens,
 * project ids, file paths, URL details and status. SetRepository must run first, because the
 * forwarding methods use the field without a null check. A few members add logic of their own:
 * choosing a position-file parser, supplying a default batch description, clamping the multipart
 * chunk size, and building helper and upload API objects directly. Some of those objects are
 * handed this interactor.
 */
using System;
using POSPacUploader.API;
using POSPacUploader.API.Interfaces;
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.OperationControl.Repositories;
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
        /// <summary>
        /// Null until SetRepository is called; each forwarding method dereferences it.
        /// </summary>
        OperationWorkflowRepository _repository;

        public OperationWorkflowInteractor()
        {

        }

        /// <summary>
        /// Must run before any method that reads the repository. Calling it again switches all
        /// later calls to the new repository's state.
        /// </summary>
        public void SetRepository(OperationWorkflowRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Reads only the first line of the first position file and looks for the case-sensitive
        /// substring "RINEX". The reader is disposed when the check returns. It uses the stored
        /// batch directly, so a batch with an Extract section must already be in the repository.
        /// </summary>
        protected bool IsPositionFileInRinexFormat()
        {
            using (StreamReader sr = new StreamReader(_repository.GetPosbat().POSBatch.Project.Extract?.FirstPosFile))
            {
                string line = sr.ReadLine();
                return line.Contains("RINEX");
            }
        }

        /// <summary>
        /// RTX mode depends only on whether the ComputeRTXCoordinates element exists in the stored
        /// project, not on its content.
        /// </summary>
        public bool IsRTXMode()
        {
			return _repository.GetPosbat().POSBatch.Project.ComputeRTXCoordinates != null;
        }

        /// <summary>
        /// A project with no Process section counts as extract-only. Like IsRTXMode, this reads the
        /// repository batch directly, so the default from GetPosbat does not apply. That default
        /// has a Process section and would not count as extract-only.
        /// </summary>
        public bool IsExtractOnly()
        {
			return _repository.GetPosbat().POSBatch.Project.Process == null;
        }

		/// <summary>
		/// The client id, secret, access token and expiry are kept in the repository. This class
		/// sets the id, token and expiry, but only reads the secret.
		/// </summary>
		public void SetClientID(string clientId){
			_repository.SetClientID (clientId);
		}

		public string GetClientID(){
			return _repository.GetClientID ();
		}

		public string GetClientSecret(){
			return _repository.GetClientSecret ();
		}

		public void SetAccessToken(string accessToken){
			_repository.SetAccessToken (accessToken);
		}

		public void SetExpirationTime(long expires){
			_repository.SetExpirationTime (expires);
		}

        /// <summary>
        /// Like the other API clients except StartUploadAPI, this comes from the repository, so the
        /// repository decides which implementation is used.
        /// </summary>
        public IAuthenticationAPI GetAuthenticationAPI(){
			return _repository.GetAuthenticationAPI ();
		}

        public string GetPOSBatPath()
        {
            return _repository.GetPOSBatPath();
        }

		public void SetPosbatProject(Posbat project){
			_repository.SetPosbatProject (project);
		}

		/// <summary>
		/// Returns the stored batch. When none is stored, it returns a new skeleton with empty
		/// extract, process, export and report sections. Its name is "Project_" plus a 14-digit
		/// local timestamp from DateTime.Now, not UTC. The skeleton is not saved, so each call
		/// without a stored batch builds a new object, possibly with a different name; use
		/// SetPosbatProject to keep it.
		/// </summary>
		public Posbat GetPosbat () {
			var posbat = _repository.GetPosbat ();
			if (posbat == null) {
				posbat = new Posbat {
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
			}
			return posbat;
		}

		public PositionFileParseResult GetPositionFileParseResult ()
		{
			return _repository.GetPositionFileParseResult ();
		}

        public string GetPositionFilePath()
        {
            // Gives null when the project has no Extract section, because of the null-conditional
            // access.
            return _repository.GetPosbat().POSBatch.Project.Extract?.FirstPosFile;
        }

        /// <summary>
        /// Chooses a parser in a fixed order. An extension starting with ".t0" in any case, such as
        /// ".T04" or ".t02", selects T0XFileParser without opening the file. Otherwise the first
        /// line is read, and "RINEX" there selects RinexFileParser. Anything else falls back to
        /// POSFileParser. Each call returns a new parser instance.
        /// </summary>
        public IPositionFileParser GetPositionFileParser()
        {
            if (Path.GetExtension(_repository.GetPosbat().POSBatch.Project.Extract?.FirstPosFile).StartsWith(".t0",
                    StringComparison.InvariantCultureIgnoreCase))
            {
                return new T0XFileParser();
            }
            else if (this.IsPositionFileInRinexFormat())
                return new RinexFileParser();
            else
                return new POSFileParser();
        }

		public void SetPositionFileParseResult (PositionFileParseResult positionFileParseResult){
			_repository.SetPositionFileParseResult (positionFileParseResult);
		}

		public string GetAccessToken(){
			return _repository.GetAccessToken ();
		}

		public string GetProjectID(){
			return _repository.GetProjectID ();
		}

		public ICreateProjectAPI GetCreateProjectAPI(){
			return _repository.GetCreateProjectAPI ();
		}

		public string GetProjectNotificationEmail(){
			return _repository.GetProjectNotificationEmail ();
		}

		/// <summary>
		/// SetProjectID here and SetProjectId further down forward to two separate repository
		/// methods, so the caller's choice decides which repository setter runs.
		/// </summary>
		public void SetProjectID(string projectID){
			_repository.SetProjectID (projectID);
		}

		public string GetUserMetaInformation(){
			return _repository.GetUserMetaInformation ();
		}

		/// <summary>
		/// Unlike the other API getters, this builds a new StartUploadAPI on every call and passes
		/// it this interactor instead of asking the repository.
		/// </summary>
		public IStartUploadAPI GetStartUploadAPI(){
			return new StartUploadAPI (this);
		}

		public FileUrlDetails GetPosbatFileUrl(){
			return _repository.GetPosbatFileUrl ();
		}

		public FileUrlDetails[] GetPosFilesUrls(){
			return _repository.GetPosFilesUrls ();
		}

        public FileUrlDetails[] GetBaseFilesUrls()
        {
            return _repository.GetBaseFilesUrls();
        }

		public FileUrlDetails[] GetPhotoIdFilesUrls()
		{
			return _repository.GetPhotoIdFilesUrls();
		}

		public FileUrlDetails[] GetLidarFilesUrls(){
			return _repository.GetLidarFilesUrls ();
		}

		public FileUrlDetails[] GetCustomFilesUrls(){
			return _repository.GetCustomFilesUrls ();
		}

		public string GetPosFilesPath(){
			return _repository.GetPosFilesPath ();
		}

		public string[] GetBaseFilesPath(){
			return _repository.GetBaseFilesPath ();
		}

		public string[] GetPhotoIdFilesPath(){
			return _repository.GetPhotoIdFilesPath ();
		}

		public string[] GetLidarFilesPath(){
			return _repository.GetLidarFilesPath ();
		}

		public string[] GetCustomFilesPath(){
			return _repository.GetCustomFilesPath ();
		}

		public IFinishUploadAPI GetFinishUploadAPI(){
			return _repository.GetFinishUploadAPI ();
		}

		public string GetCompressedArchiveFileName(){
			return _repository.GetCompressedArchiveFileName ();
		}

		public string GetUploadParametersFilePath(){
			return _repository.GetUploadParametersFilePath ();
		}

		public void SetProjectArchiveFileSize(long fileSize){
			_repository.SetProjectArchiveFileSize (fileSize);
		}

		public ITDUploadProcess GetTDUploadProcess(){
			return _repository.GetTDUploadProcess ();
		}

		public bool GetQuietModeUserPreference(){
			return _repository.GetQuietModeUserPreference ();
		}

		/// <summary>
		/// Converts the stored multipart chunk size, kept in megabytes, into bytes.
		/// </summary>
		public int GetFileSizeForMultipartUpload(){
			int fileSize = _repository.GetFileSizeForMultipartUpload ();
			// A stored 0 means unset and falls back to the maximum limit constant.
			if (fileSize == 0) { fileSize = ApplicationConstants.MAX_FILE_UPLOAD_SIZE_LIMIT_FOR_MULTIPART_IN_MBYTES; }
			// Values below the minimum are raised to it. Because 0 is handled on the line above, a
			// stored 0 becomes the maximum, not the minimum.
			if (fileSize < ApplicationConstants.MIN_FILE_UPLOAD_SIZE_LIMIT_FOR_MULTIPART_IN_MBYTES) { fileSize = ApplicationConstants.MIN_FILE_UPLOAD_SIZE_LIMIT_FOR_MULTIPART_IN_MBYTES; }
			// A stored 8 that is at or above the minimum returns 8 × ONE_MEGABYTE bytes.
			return fileSize * ApplicationConstants.ONE_MEGABYTE;
		}

		/// <summary>
		/// Like the quiet-mode preference above and the include-output-files flag at the end, this
		/// user option is read straight from the repository with no default applied here.
		/// </summary>
		public bool GetClearInputDatasetFlag(){
			return _repository.GetClearInputDatasetFlag ();
		}

		public void SetOutputFolderPath(string outputFolderPath){
			_repository.SetOutputFolderPath (outputFolderPath);
		}

		public string GetOutputFolderPath(){
			return _repository.GetOutputFolderPath ();
		}

		public string GetInstructionJsonPath(){
			return _repository.GetInstructionJsonPath ();
		}

		public IUpdateProjectAPI GetUpdateProjectAPI(){
			return _repository.GetUpdateProjectAPI ();
		}

		public ICreateDatasetAPI GetCreateDatasetAPI(){
			return _repository.GetCreateDatasetAPI ();
		}

		public OperationStatusCode GetProjectStatus(){
			return _repository.GetProjectStatus ();
		}

		public string GetProjectStatusAsString(){
			return _repository.GetProjectStatusAsString ();
		}

		public ISetProjectStatusAPI GetSetProjectStatusAPI(){
			return _repository.GetSetProjectStatusAPI ();
		}

		public void SetPOSBatPath(string posbatPath){
			_repository.SetPOSBatPath (posbatPath);
		}

		public string GetPOSPacDataZipPath(){
			return _repository.GetPOSPacDataZipPath ();
		}

		/// <summary>
		/// CompressionHelper, FileSystemHelper, FileHandler, DateConverter and LatLongConverter are
		/// each built fresh per call in this and the following getters, not fetched from the
		/// repository. FileSystemHelper is also given this interactor.
		/// </summary>
		public ICompressionHelper GetCompressionHelper(){
			return new CompressionHelper ();
		}

		public IFileSystemHelper GetFileSystemHelper(){
			return new FileSystemHelper (this);
		}

		public string GetProjectParamsJsonPath(){
			return _repository.GetProjectParamsJsonPath ();
		}

		public void SetPOSBatGenerationParams(POSBatGenerationParams posbatGenerationParams){
			_repository.SetPOSBatGenerationParams (posbatGenerationParams);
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
			return _repository.GetProjectFeatureMapper ();
		}

		public IUpdateProjectFeatureAPI GetUpdateProjectFeatureAPI () {
			return _repository.GetUpdateProjectFeatureAPI ();
		}

		public ICheckEntitlementAPI GetCheckEntitlementAPI () {
			return _repository.GetCheckEntitlementAPI ();
		}

        public IGetSignedUrlsAPI GetSignedUrlsApi()
        {
            return _repository.GetSignedUrlsApi();
        }

        /// <summary>
        /// The URL setters store URL details per file category: position, base, photo id, lidar and
        /// custom files, plus the batch file. The matching getters above return what was stored.
        /// </summary>
        public void SetPosFilesUrls(FileUrlDetails[] posfileUrls)
        {
            _repository.SetPosFilesUrls(posfileUrls);
        }

        public void SetBaseFilesUrls(FileUrlDetails[] basefileUrls)
        {
            _repository.SetBaseFilesUrls(basefileUrls);
        }

		public void SetPhotoIdUrls(FileUrlDetails[] photoIdUrls)
		{
			_repository.SetPhotoIdUrls(photoIdUrls);
		}

		public void SetLidarFilesUrls(FileUrlDetails[] lidarUrls)
		{
			_repository.SetLidarFilesUrls(lidarUrls);
		}

		public void SetCustomFilesUrls(FileUrlDetails[] customFileUrls)
        {
            _repository.SetCustomFilesUrls(customFileUrls);
        }

        public void SetPosbatFileUrl(FileUrlDetails posbatfileUrl)
        {
            _repository.SetPosbatFileUrl(posbatfileUrl);
        }

        /// <summary>
        /// Position files use a single path string, while the base, photo id, lidar and custom
        /// categories each take an array of paths, matching the getters above.
        /// </summary>
        public void SetPosFilesPath(string posFilesPath)
        {
            _repository.SetPosFilesPath(posFilesPath);
        }

        public void SetBaseFilesPath(string[] baseFilesPath)
        {
            _repository.SetBaseFilesPath(baseFilesPath);
        }

		public void SetPhotoIdFilesPath(string[] photoIdFilesPath)
		{
			_repository.SetPhotoIdFilesPath(photoIdFilesPath);
		}

		public void SetLidarFilesPath(string[] lidarFilesPath)
		{
			_repository.SetLidarFilesPath(lidarFilesPath);
		}

		public void SetCustomFilesPath(string[] customFilesPath)
        {
            _repository.SetCustomFilesPath(customFilesPath);
        }

        public IGetProjectStatusAPI GetProjectStatusAPI()
        {
            return _repository.GetProjectStatusAPI();
        }

        public IGetCompleteProjectDetailsAPI GetCompleteProjectDetailsAPI()
        {
            return _repository.GetCompleteProjectDetailsAPI();
        }

        public IBrowseDirectoryAPI GetBrowseDirectoryAPI()
        {
            return _repository.GetBrowseDirectoryAPI();
        }

        public void SetProjectProcessingResult(ProjectProcessingResult result)
        {
            _repository.SetProjectProcessingResult(result);
        }

        public ProjectProcessingResult GetProjectProcessingResult()
        {
            return _repository.GetProjectProcessingResult();
        }

        /// <summary>
        /// The enum status and the text status are stored through separate setters; nothing in this
        /// class keeps the two in step.
        /// </summary>
        public void SetProjectStatus(OperationStatusCode status)
        {
            _repository.SetProjectStatus(status);
        }

        public void SetProjectStatusAsString(string status)
        {
            _repository.SetProjectStatusAsString(status);
        }

        public void SetSbetStats(SbetStats sbetstats)
        {
            _repository.SetSbetStats(sbetstats);
        }

        public SbetStats GetSbetStats()
        {
            return _repository.GetSbetStats();
        }
        public void SetReason(string reason)
        {
            _repository.SetReason(reason);
        }

        public string GetReason(){
            return _repository.GetReason();
        }

        public void SetStatusType(string statusType){
            _repository.SetStatusType(statusType);
        }

        public string GetProjectStatusType(){
            return _repository.GetProjectStatusType();
        }

        public void SetProjectName(string projectName){
            _repository.SetProjectName(projectName);
        }

        public string GetProjectName() {
			return _repository.GetProjectName();
		}

		public void SetProjectId (string id) {
			_repository.SetProjectId (id);
		}

        /// <summary>
        /// The datasets-path object is stored whole and handed back unchanged by
        /// GetProjectDatasetsPath.
        /// </summary>
        public void SetProjectDatasetsPath(ProjectDatasetsPathObject datasetsPath){
            _repository.SetProjectDatasetsPath(datasetsPath);
        }

        public ProjectDatasetsPathObject GetProjectDatasetsPath(){
            return _repository.GetProjectDatasetsPath();
        }

        public bool GetIncludeOutputFilesFlag(){
            return _repository.GetIncludeOutputFilesFlag();
        }
    }
}
