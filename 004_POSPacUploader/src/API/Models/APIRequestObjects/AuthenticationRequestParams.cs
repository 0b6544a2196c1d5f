/*
 * Body of the token request, serialized with the standard OAuth 2.0 token-request field names
 * grant_type, client_id and client_secret.
 */
using Newtonsoft.Json;

namespace POSPacUploader.API.Models.APIRequestObjects
{
    public class AuthenticationRequestParams
    {
        [JsonProperty(propertyName: "grant_type")]
        public string GrantType { get; set; }

        [JsonProperty(propertyName: "client_id")]
        public string ClientId { get; set; }

        [JsonProperty(propertyName: "client_secret")]
        public string ClientSecret { get; set; }
    }
}
