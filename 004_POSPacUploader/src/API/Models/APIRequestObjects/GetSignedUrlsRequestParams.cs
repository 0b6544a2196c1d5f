/*
 * Body of the signed-URL request: the project's ID and name, file lists per category (position,
 * base, photo ID, lidar, custom) and a single posbat entry, each entry naming a file and whether
 * it uploads in parts.
 */
using Newtonsoft.Json;

namespace POSPacUploader.API.Models.APIRequestObjects
{
    public class GetSignedUrlsRequestParams
    {
        [JsonProperty(propertyName: "projectId")]
        public string ProjectId;

        [JsonProperty(propertyName: "projectName")]
        public string ProjectName;

        [JsonProperty(propertyName: "pos")]
        public FileInfoForSignedURLRequest[] PosFiles;

        [JsonProperty(propertyName: "base")]
        public FileInfoForSignedURLRequest[] BaseFiles;

        [JsonProperty(propertyName: "photoId")]
        public FileInfoForSignedURLRequest[] PhotoIDFiles;

        [JsonProperty(propertyName: "posbat")]
        public FileInfoForSignedURLRequest Posbat;

        [JsonProperty(propertyName: "lidar")]
        public FileInfoForSignedURLRequest[] LidarFiles;

        [JsonProperty(propertyName: "customFiles")]
        public FileInfoForSignedURLRequest[] CustomFiles;
    }

    /// <summary>
    /// These fields lack JSON attributes, so they serialize as FileName and IsMultipart, unlike the
    /// camelCase keys of the enclosing request.
    /// </summary>
    public class FileInfoForSignedURLRequest
    {
        public string FileName;
        public bool IsMultipart;
    }
}
