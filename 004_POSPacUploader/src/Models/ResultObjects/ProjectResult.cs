/*
 * Describes a project reply as nested objects: the inherited status and message, a data object,
 * and inside that the project record. The record carries its ids, device details, mission time and
 * location, and notification settings.
 */
using POSPacUploader.API.Models.APIRequestObjects;
using Newtonsoft.Json;

namespace POSPacUploader.Models.ResultObjects
{
	public class ProjectResult : BaseResult
	{
		[JsonProperty("data")]
		public ProjectResultData Data { get; set; }
	}

	public class ProjectResultData
	{
		[JsonProperty("project")]
		public Project Project { get; set; }
	}

	public class Project
	{
		[JsonProperty("status")]
		public string Status { get; set; }

		[JsonProperty("datasetId")]
		public string DatasetId { get; set; }

		/// <summary>
		/// The JSON key id is read into ProjectId.
		/// </summary>
		[JsonProperty("id")]
		public string ProjectId { get; set; }

		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("imuType")]
		public string ImuType { get; set; }

		/// <summary>
		/// This is the only numeric field in the record, so the JSON must carry an
		/// integer-compatible value here.
		/// </summary>
		[JsonProperty("dgaasId")]
		public int DgaasId { get; set; }

		[JsonProperty("missionTime")]
		public string Missiontime { get; set; }

		[JsonProperty("serialNumber")]
		public string SerialNumber { get; set; }

		[JsonProperty("productType")]
		public string ProductType { get; set; }

		[JsonProperty("productModel")]
		public string ProductModel { get; set; }

		[JsonProperty("missionLocation")]
		public MissionLocation MissionLocation { get; set; }

		[JsonProperty("notificationEmail")]
		public string NotificationEmail { get; set; }

		[JsonProperty("userMetaInfoId")]
		public string UserMetaInfoId { get; set; }
	}
}
