/*
 * Holds the state that one workflow run passes between its steps: credentials and token, project
 * id and name, file paths, signed upload URLs, parsed position data, the POS batch object, status
 * values and processing results. Subclass constructors seed the protected fields from command-line
 * options. After that, steps read and write them through plain getters and setters with no checks
 * or copies. Each Get...API method builds a new client on every call, and the temp-file path
 * getters join fixed names with _tempDirectory, so they need a subclass that set it.
 */
using POSPacUploader.API;
using POSPacUploader.API.Interfaces;
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.OperationControl.Models.OperationResultObjects;
using POSPacUploader.OperationControl.OperationUtils;
using POSPacUploader.OperationControl.TDUtils;
using POSPacUploader.POSBatFileGeneration.Models;
using System.IO;

namespace POSPacUploader.OperationControl.Repositories
{
    public class OperationWorkflowRepository
    {
        /// <summary>
        /// The secret has no setter here, so it can only come from a subclass constructor.
        /// </summary>
        protected string _clientId;
        protected string _clientSecret;
        protected string _posBatFilePath;
        protected string _notificationEmail;
        protected string _accessToken;
        /// <summary>
        /// The status code and its string form are stored separately, and setting one never updates
        /// the other.
        /// </summary>
        protected OperationStatusCode _projectStatus;
        protected string _projectStatusString;
        /// <summary>
        /// Filled by SetPosbatProject, SetPOSBatGenerationParams or the lazy default in GetPosbat;
        /// GetPositionFilePath reads it directly.
        /// </summary>
        protected Posbat _posbat;
        protected bool _quietMode;
        protected string _outputFolderPath;
        /// <summary>
        /// Taken from the command line as given; nothing here converts or checks it, and it stays
        /// zero unless the upload repository sets it.
        /// </summary>
        protected int _fileSizeForMultipartUploadInMb;
        protected bool _clearInputDatasets;
        protected bool _includeOutputFiles;
        protected PositionFileParseResult _positionFileParseResult;
        protected string _projectId;
        protected string _projectZipPath;
        protected long _fileSize;
        protected string _userMetaInfo;
        protected string _projectJsonPath;
        protected IProjectFeatureMapper _projectFeatureMapper;
        protected POSBatGenerationParams _posbatGenerationParams;
        /// <summary>
        /// Signed URL arrays per dataset kind are stored and returned as the same array references,
        /// so a change made through one reference is seen by every later reader.
        /// </summary>
        protected FileUrlDetails[] _posFilesUrls;
        protected FileUrlDetails[] _baseFilesUrls;
        protected FileUrlDetails[] _photoIdUrls;
        protected FileUrlDetails[] _lidarUrls;
        protected FileUrlDetails[] _customFilesUrls;

        protected string _tempDirectory;
        
        /// <summary>
        /// Fixed file names joined with _tempDirectory by the path getters; with a temp directory
        /// named work, the archive path is work combined with pospac.tar.gz.
        /// </summary>
        protected string _instructionJsonFilename = "instructions.json";
        protected string _uploadParametersFileName = "upload_parameters.json";
        protected string _compressedArchiveFileName = "pospac.tar.gz";
        protected FileUrlDetails _posbatUrl;
        /// <summary>
        /// The POS files path is a single string, while the other dataset paths are arrays.
        /// </summary>
        protected string _posFilesPath;
        protected string[] _baseFilesPath;
        protected string[] _photoIdFilesPath;
        protected string[] _lidarFilesPath;
        protected string[] _customFilesPath;
        protected string _downloadPath;
        /// <summary>
        /// These result and status slots have no defaults and stay null until a step sets them.
        /// </summary>
        protected ProjectProcessingResult _projectProcessingResult;
        protected SbetStats _projectSbetStats;
        protected string _reason;
        protected string _projectStatusType;
        protected string _projectName;
        protected long _expirationTimeInSeconds;
        protected ProjectDatasetsPathObject _projectDatasetsPath;

        public void SetClientID(string clientId)
        {
            _clientId = clientId;
        }

        public string GetClientID()
        {
            return _clientId;
        }

        /// <summary>
        /// Returns whatever the subclass constructor copied in; null for repositories that set no
        /// secret.
        /// </summary>
        public string GetClientSecret()
        {
            return _clientSecret;
        }

        public void SetAccessToken(string accessToken)
        {
            _accessToken = accessToken;
        }

        public void SetExpirationTime(long expires)
        {
            _expirationTimeInSeconds = expires;
        }

        /// <summary>
        /// Like every API getter here, it returns a new instance, so two calls never share a
        /// client.
        /// </summary>
        public IAuthenticationAPI GetAuthenticationAPI()
        {
            return new AuthenticationAPI();
        }

        public string GetPOSBatPath()
        {
            return _posBatFilePath;
        }

        public void SetPosbatProject(Posbat project)
        {
            _posbat = project;
        }

        /// <summary>
        /// Lazily builds a default batch with an empty kernel, empty extract and process sections,
        /// no exports and an empty report definition, named Project_ plus the local time as 14
        /// digits (yyyyMMddHHmmss). Once built it is kept, which also stops
        /// SetPOSBatGenerationParams from applying its project name.
        /// </summary>
        public Posbat GetPosbat()
        {
            if (_posbat == null)
            {
                _posbat = new Posbat
                {
                    POSBatch = new Batch
                    {
                        Project = new Project
                        {
                            Name = "Project_" + System.DateTime.Now.ToString("yyyyMMddHHmmss"),
                            Kernel = string.Empty,
                            Extract = new Extract(),
                            Process = new Process(),
                            Export = new Export[0],
                            Reports = new Reports
                            {
                                ReportDef = new ReportDef()
                            }
                        }
                    }
                };
            }
            return _posbat;
        }

        public PositionFileParseResult GetPositionFileParseResult()
        {
            return _positionFileParseResult;
        }

        public string GetPositionFilePath()
        {
            // Throws NullReferenceException unless a batch was set or built first; a null Extract
            // section yields null.
            return _posbat.POSBatch.Project.Extract?.FirstPosFile;
        }

        public void SetPositionFileParseResult(PositionFileParseResult positionFileParseResult)
        {
            _positionFileParseResult = positionFileParseResult;
        }

        public string GetAccessToken()
        {
            return _accessToken;
        }

        public string GetProjectID()
        {
            return _projectId;
        }

        public ICreateProjectAPI GetCreateProjectAPI()
        {
            return new CreateProjectAPI();
        }

        public string GetProjectNotificationEmail()
        {
            return _notificationEmail;
        }

        /// <summary>
        /// Writes the same field as SetProjectId below.
        /// </summary>
        public void SetProjectID(string projectID)
        {
            _projectId = projectID;
        }

        public string GetUserMetaInformation()
        {
            return _userMetaInfo;
        }

        public FileUrlDetails GetPosbatFileUrl()
        {
            return _posbatUrl;
        }

        public FileUrlDetails[] GetPosFilesUrls()
        {
            return _posFilesUrls;
        }

        public FileUrlDetails[] GetBaseFilesUrls()
        {
            return _baseFilesUrls;
        }

        public FileUrlDetails[] GetPhotoIdFilesUrls()
        {
            return _photoIdUrls;
        }

        public FileUrlDetails[] GetLidarFilesUrls()
        {
            return _lidarUrls;
        }

        public FileUrlDetails[] GetCustomFilesUrls()
        {
            return _customFilesUrls;
        }

        public string GetPosFilesPath()
        {
            return _posFilesPath;
        }

        public string[] GetBaseFilesPath()
        {
            return _baseFilesPath;
        }

        public string[] GetPhotoIdFilesPath()
        {
            return _photoIdFilesPath;
        }

        public string[] GetLidarFilesPath()
        {
            return _lidarFilesPath;
        }

        public string[] GetCustomFilesPath()
        {
            return _customFilesPath;
        }

        public IFinishUploadAPI GetFinishUploadAPI()
        {
            return new FinishUploadAPI();
        }

        /// <summary>
        /// Path.Combine throws ArgumentNullException when _tempDirectory is null, as it is for the
        /// dataset-download and project-status repositories.
        /// </summary>
        public string GetCompressedArchiveFileName()
        {
            return Path.Combine(_tempDirectory, _compressedArchiveFileName);
        }

        /// <summary>
        /// Has the same temp-directory requirement as GetCompressedArchiveFileName.
        /// </summary>
        public string GetUploadParametersFilePath()
        {
            return Path.Combine(_tempDirectory, _uploadParametersFileName);
        }

        public void SetProjectArchiveFileSize(long fileSize)
        {
            _fileSize = fileSize;
        }

        public ITDUploadProcess GetTDUploadProcess()
        {
            return new TDUploadProcess();
        }

        /// <summary>
        /// False unless the subclass constructor copied the flag in.
        /// </summary>
        public bool GetQuietModeUserPreference()
        {
            return _quietMode;
        }

        /// <summary>
        /// Zero unless the upload repository set it.
        /// </summary>
        public int GetFileSizeForMultipartUpload()
        {
            return _fileSizeForMultipartUploadInMb;
        }

        public bool GetClearInputDatasetFlag()
        {
            return _clearInputDatasets;
        }

        public void SetOutputFolderPath(string outputFolderPath)
        {
            _outputFolderPath = outputFolderPath;
        }

        public string GetOutputFolderPath()
        {
            return _outputFolderPath;
        }

        /// <summary>
        /// Has the same temp-directory requirement as GetCompressedArchiveFileName.
        /// </summary>
        public string GetInstructionJsonPath()
        {
            return Path.Combine(_tempDirectory, _instructionJsonFilename);
        }

        public IUpdateProjectAPI GetUpdateProjectAPI()
        {
            return new UpdateProjectAPI();
        }

        public ICreateDatasetAPI GetCreateDatasetAPI()
        {
            return new CreateDatasetAPI();
        }

        public OperationStatusCode GetProjectStatus()
        {
            return _projectStatus;
        }

        public string GetProjectStatusAsString()
        {
            return _projectStatusString;
        }

        public ISetProjectStatusAPI GetSetProjectStatusAPI()
        {
            return new SetProjectStatusAPI();
        }

        public void SetPOSBatPath(string posbatPath)
        {
            _posBatFilePath = posbatPath;
        }

        public string GetPOSPacDataZipPath()
        {
            return _projectZipPath;
        }

        public string GetProjectParamsJsonPath()
        {
            return _projectJsonPath;
        }

        /// <summary>
        /// The parameters are always stored, but their ProjectName is used only when no batch
        /// exists yet; if GetPosbat ran first, the default Project_ name stays.
        /// </summary>
        public void SetPOSBatGenerationParams(POSBatGenerationParams posbatGenerationParams)
        {
            _posbatGenerationParams = posbatGenerationParams;
            if (_posbat == null)
            {
                _posbat = new Posbat
                {
                    POSBatch = new Batch
                    {
                        Project = new Project
                        {
                            Name = _posbatGenerationParams.ProjectName,
                            Kernel = string.Empty,
                            Extract = new Extract(),
                            Process = new Process(),
                            Export = new Export[0],
                            Reports = new Reports
                            {
                                ReportDef = new ReportDef()
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Null unless the subclass created a mapper, as the instruction-JSON and upload
        /// repositories do.
        /// </summary>
        public IProjectFeatureMapper GetProjectFeatureMapper()
        {
            return _projectFeatureMapper;
        }

        public IUpdateProjectFeatureAPI GetUpdateProjectFeatureAPI()
        {
            return new UpdateProjectFeatureAPI();
        }

        public ICheckEntitlementAPI GetCheckEntitlementAPI()
        {
            return new CheckEntitlementAPI();
        }

        public IGetSignedUrlsAPI GetSignedUrlsApi()
        {
            return new GetSignedUrlsAPI();
        }

        public void SetPosFilesUrls(FileUrlDetails[] posfileUrls)
        {
            _posFilesUrls = posfileUrls;
        }

        public void SetBaseFilesUrls(FileUrlDetails[] basefileUrls)
        {
            _baseFilesUrls = basefileUrls;
        }

        public void SetPhotoIdUrls(FileUrlDetails[] photoIdUrls)
        {
            _photoIdUrls = photoIdUrls;
        }

        public void SetLidarFilesUrls(FileUrlDetails[] lidarUrls)
        {
            _lidarUrls = lidarUrls;
        }

        public void SetCustomFilesUrls(FileUrlDetails[] customFileUrls)
        {
            _customFilesUrls = customFileUrls;
        }

        public void SetPosbatFileUrl(FileUrlDetails posbatfileUrl)
        {
            _posbatUrl = posbatfileUrl;
        }

        public void SetPosFilesPath(string posFilesPath)
        {
            _posFilesPath = posFilesPath;
        }

        public void SetBaseFilesPath(string[] baseFilesPath)
        {
            _baseFilesPath = baseFilesPath;
        }

        public void SetPhotoIdFilesPath(string[] photoIdFilesPath)
        {
            _photoIdFilesPath = photoIdFilesPath;
        }

        public void SetLidarFilesPath(string[] lidarFilesPath)
        {
            _lidarFilesPath = lidarFilesPath;
        }

        public void SetCustomFilesPath(string[] customFilesPath)
        {
            _customFilesPath = customFilesPath;
        }

        public IGetProjectStatusAPI GetProjectStatusAPI()
        {
            return new GetProjectStatusAPI();
        }

        /// <summary>
        /// Returns the same client type as GetProjectStatusAPI, as a new instance each call.
        /// </summary>
        public IGetProjectStatusAPI GetProjectDetailsAPI()
        {
            return new GetProjectStatusAPI();
        }

        public void SetProjectProcessingResult(ProjectProcessingResult result)
        {
            _projectProcessingResult = result;
        }

        public ProjectProcessingResult GetProjectProcessingResult()
        {
            return _projectProcessingResult;
        }

        public void SetProjectStatus(OperationStatusCode status)
        {
            _projectStatus = status;
        }

        public void SetProjectStatusAsString(string status)
        {
            _projectStatusString = status;
        }

        public void SetSbetStats(SbetStats sbetstats)
        {
            _projectSbetStats = sbetstats;
        }

        public SbetStats GetSbetStats()
        {
            return _projectSbetStats;
        }

        public void SetReason(string reason)
        {
            _reason = reason;
        }

        public string GetReason()
        {
            return _reason;
        }

        public void SetStatusType(string statusType)
        {
            _projectStatusType = statusType;
        }

        public string GetProjectStatusType()
        {
            return _projectStatusType;
        }

        public void SetProjectName(string projectName)
        {
            _projectName = projectName;
        }

        public string GetProjectName()
        {
            return _projectName;
        }

        public void SetProjectId(string id)
        {
            _projectId = id;
        }

        public IGetCompleteProjectDetailsAPI GetCompleteProjectDetailsAPI()
        {
            return new GetCompleteProjectDetailsAPI();
        }

        public void SetProjectDatasetsPath(ProjectDatasetsPathObject datasetsPath)
        {
            _projectDatasetsPath = datasetsPath;
        }

        public ProjectDatasetsPathObject GetProjectDatasetsPath()
        {
            return _projectDatasetsPath;
        }

        public IBrowseDirectoryAPI GetBrowseDirectoryAPI()
        {
            return new BrowseDirectoryAPI();
        }

        public bool GetIncludeOutputFilesFlag()
        {
            return _includeOutputFiles;
        }
    }
}
