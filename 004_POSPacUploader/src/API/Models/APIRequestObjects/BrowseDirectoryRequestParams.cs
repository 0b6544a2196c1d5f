/*
 * Body of the browse-directory request: an array of path objects, each serialized as a "path" key,
 * so several directories go in one call.
 */
using Newtonsoft.Json;

namespace POSPacUploader.API.Models.APIRequestObjects
{
    public class BrowseDirectoryRequestParams
    {
        [JsonProperty(propertyName: "directoryPaths")]
        public DirectoryPathObject[] DirectoryPaths { get; set; }
    }

    public class DirectoryPathObject
    {
        [JsonProperty(propertyName: "path")]
        public string DirectoryPath { get; set; }
    }
}
