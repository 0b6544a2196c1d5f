/*
 * Entitlement reply mapping "data" to an empty class, so only the BaseResult fields carry
 * information.
 */
using POSPacUploader.Models.ResultObjects;
using Newtonsoft.Json;

namespace POSPacUploader.API.Models.APIResultObjects
{
  public  class CheckEntitementResult : BaseResult
    {
        [JsonProperty(propertyName: "data")]
        public CheckEntitlementResultData Data;
    }

   public class CheckEntitlementResultData
    {

    }
}
