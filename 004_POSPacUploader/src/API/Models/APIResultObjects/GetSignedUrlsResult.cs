/*
 * Maps the signed-URL reply: under "data", per-category arrays of file entries, each with an ID,
 * name, URL and multipart flag, plus a single posbat entry.
 */
using Newtonsoft.Json;
using POSPacUploader.Models.ResultObjects;
using System.ComponentModel;

namespace POSPacUploader.API.Models.APIResultObjects
{
    public class GetSignedUrlsResult : BaseResult
    {
        [JsonProperty(propertyName: "data")]
        public SignedUrls Data;
    }

    public class SignedUrls
    {
        /// <summary>
        /// DefaultValue(null) matches the CLR default for an array, so a category missing from the
        /// reply leaves the field null, not an empty array.
        /// </summary>
        [JsonProperty(propertyName: "pos")]
        [DefaultValue(null)]
        public FileUrlDetails[] Pos;

        [JsonProperty(propertyName: "base")]
        [DefaultValue(null)]
        public FileUrlDetails[] BaseFiles;

        [JsonProperty(propertyName: "photoId")]
        [DefaultValue(null)]
        public FileUrlDetails[] PhotoId;

        [JsonProperty(propertyName: "lidar")]
        [DefaultValue(null)]
        public FileUrlDetails[] LidarFiles;

        /// <summary>
        /// The reply key is "custom", not the "customFiles" key that the request uses.
        /// </summary>
        [JsonProperty(propertyName: "custom")]
        [DefaultValue(null)]
        public FileUrlDetails[] CustomFiles;

        /// <summary>
        /// A single object, not an array, mirroring the single posbat entry in the request.
        /// </summary>
        [JsonProperty(propertyName: "posbat")]
        public FileUrlDetails PosbatFile;
    }

    public class FileUrlDetails
    {
        [JsonProperty(propertyName: "id")]
        public string Id;

        [JsonProperty(propertyName: "name")]
        public string Name;

        [JsonProperty(propertyName: "url")]
        public string Url;

        [JsonProperty(propertyName: "isMultipart")]
        public bool IsMultipart;
    }
}
