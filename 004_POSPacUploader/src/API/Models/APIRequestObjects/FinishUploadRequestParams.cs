using Newtonsoft.Json;

namespace POSPacUploader.API.Models.APIRequestObjects
{
    /// <summary>
    /// File ID being returned by StartUpload API.
    /// </summary>
    public class FinishUploadRequestParams
	{
		/// <summary>
		/// Only field sent; the key is "id", not "fileId".
		/// </summary>
		[JsonProperty(propertyName:"id")]
		public string Id { get; set; }
	}
}
