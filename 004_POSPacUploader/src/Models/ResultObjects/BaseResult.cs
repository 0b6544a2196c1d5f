/*
 * Holds the status and message JSON fields that the derived result types share.
 */
using Newtonsoft.Json;

namespace POSPacUploader.Models.ResultObjects
{
	public class BaseResult
	{
		[JsonProperty("status")]
		public string Status { get; set; }

		[JsonProperty("message")]
		public string Message { get; set; }
	}
}
