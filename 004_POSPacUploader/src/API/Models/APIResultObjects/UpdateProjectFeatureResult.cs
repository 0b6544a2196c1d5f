/*
 * Feature-update reply whose "data" maps to an empty class, so only the BaseResult fields carry
 * information.
 */
using POSPacUploader.Models.ResultObjects;
using Newtonsoft.Json;

namespace POSPacUploader.API.Models.APIResultObjects
{
    public class UpdateProjectFeatureResult : BaseResult
    {
        [JsonProperty(propertyName: "data")]
        public UpdateProjectFeatureResultData Data;
    }

    public class UpdateProjectFeatureResultData
    {
    }
}
