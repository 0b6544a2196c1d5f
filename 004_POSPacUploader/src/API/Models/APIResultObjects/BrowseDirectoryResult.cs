/*
 * Maps the browse-directory reply: one DirectoryContents entry per listed directory, each holding
 * a page of subdirectories and a page of files. Subdirectories reuse DirectoryContents, so the
 * tree nests as deep as the reply goes. Each page carries its own count and next_page_token.
 */
using Newtonsoft.Json;
using POSPacUploader.Models.ResultObjects;

namespace POSPacUploader.API.Models.APIResultObjects
{
    public class BrowseDirectoryResult : BaseResult
    {
        [JsonProperty(propertyName: "directoryContents")]
        public DirectoryContents[] DirectoryContents { get; set; }
    }

    public class DirectoryContents
    {
        /// <summary>
        /// Despite the plural JSON key "items", this is one object, not an array; it holds both the
        /// directory listing and the file listing.
        /// </summary>
        [JsonProperty(propertyName: "items")]
        public DirectoryContentsItem Items { get; set; }

        [JsonProperty(propertyName: "name")]
        public string Name { get; set; }
    }

    public class DirectoryContentsItem
    {
        [JsonProperty(propertyName: "directoryList")]
        public DirectoryListDetails DirectoryList { get; set; }

        [JsonProperty(propertyName: "fileList")]
        public FileListDetails FileList { get; set; }
    }

    public class DirectoryListDetails
    {
        [JsonProperty(propertyName: "count")]
        public int Count { get; set; }

        /// <summary>
        /// Recursive: each subdirectory is again a DirectoryContents with its own Name and Items.
        /// </summary>
        [JsonProperty(propertyName: "directories")]
        public DirectoryContents[] Directories { get; set; }

        /// <summary>
        /// Paging token for subdirectories, kept separate from the file list's own token.
        /// </summary>
        [JsonProperty(propertyName: "next_page_token")]
        public string NextPageToken { get; set; }
    }

    public class FileListDetails
    {
        [JsonProperty(propertyName: "count")]
        public int Count { get; set; }

        [JsonProperty(propertyName: "files")]
        public FileDetails[] Files { get; set; }

        [JsonProperty(propertyName: "next_page_token")]
        public string NextPageToken { get; set; }
    }

    /// <summary>
    /// Same identity, status and timestamp fields as FileDetails, without the storage, checksum and
    /// download details.
    /// </summary>
    public class DirectoryDetails
    {
        [JsonProperty(propertyName: "id")]
        public string Id { get; set; }

        [JsonProperty(propertyName: "path")]
        public string Path { get; set; }

        [JsonProperty(propertyName: "status")]
        public string Status { get; set; }

        /// <summary>
        /// Timestamps stay as raw strings; no date parsing happens here.
        /// </summary>
        [JsonProperty(propertyName: "created_at")]
        public string CreatedAt { get; set; }

        [JsonProperty(propertyName: "updated_at")]
        public string UpdatedAt { get; set; }
    }

    public class FileDetails
    {
        [JsonProperty(propertyName: "id")]
        public string Id { get; set; }

        [JsonProperty(propertyName: "path")]
        public string Path { get; set; }

        [JsonProperty(propertyName: "status")]
        public string Status { get; set; }

        [JsonProperty(propertyName: "created_at")]
        public string CreatedAt { get; set; }

        [JsonProperty(propertyName: "updated_at")]
        public string UpdatedAt { get; set; }

        [JsonProperty(propertyName: "expires_at")]
        public string ExpiresAt { get; set; }

        /// <summary>
        /// A long, so sizes above 2,147,483,647 bytes (the int limit, about 2 GB) still fit.
        /// </summary>
        [JsonProperty(propertyName: "size")]
        public long Size { get; set; }

        [JsonProperty(propertyName: "regions")]
        public string[] Regions { get; set; }

        [JsonProperty(propertyName: "multipart")]
        public bool Multipart { get; set; }

        [JsonProperty(propertyName: "path_template")]
        public bool PathTemplate { get; set; }

        /// <summary>
        /// The checksum text is kept as received; nothing here computes or checks it.
        /// </summary>
        [JsonProperty(propertyName: "md5")]
        public string Md5 { get; set; }

        [JsonProperty(propertyName: "application_id")]
        public string ApplicationId { get; set; }

        [JsonProperty(propertyName: "owner_id")]
        public string OwnerId { get; set; }

        /// <summary>
        /// Nested object under the "download" key; its url is the only field mapped from it.
        /// </summary>
        [JsonProperty(propertyName: "download")]
        public DownloadDetails DownloadDetails { get; set; }
    }

    public class DownloadDetails
    {
        [JsonProperty(propertyName: "url")]
        public string Url { get; set; }
    }
}
