/*
 * Maps access_token and expires_in from an authentication reply, on top of the inherited status
 * and message.
 */
using Newtonsoft.Json;

namespace POSPacUploader.Models.ResultObjects
{
	public class AuthenticationResult : BaseResult
	{
		[JsonProperty("access_token")]
		public string AccessToken { get; set; }

		[JsonProperty("expires_in")]
		public long ExpiresIn { get; set; }
	}
}
