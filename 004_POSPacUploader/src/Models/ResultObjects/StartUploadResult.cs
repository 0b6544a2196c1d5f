/*
 * Models a start-upload reply and the part-number/ETag pair that identifies one uploaded piece of
 * a multipart upload.
 */
namespace POSPacUploader.Models.ResultObjects
{
    public class StartUploadResult : BaseResult
    {
        public StartUploadStatus Result;
    }

	public class PartETag
	{
		[Newtonsoft.Json.JsonProperty("part_number")]
		public int PartNumber;

		[Newtonsoft.Json.JsonProperty("etag")]
		public string ETag;
	}
}
