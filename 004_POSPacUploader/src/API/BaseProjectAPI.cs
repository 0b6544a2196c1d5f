using POSPacUploader.Models.Response;
using POSPacUploader.Models.ResultObjects;
using POSPacUploader.Models;

namespace POSPacUploader.API
{

    /// <summary>
    /// This Base Class is inherited from BaseAPI and 
    /// can be used by sub classes if they want to process the response in a 
    /// specific fashion
    /// </summary>
    /// <typeparam name="TResult">
    /// Type of the API result class
    /// </typeparam>
    /// <typeparam name="TRequestParams">
    /// Type of the object that represents request body for HTTP POST and PUT
    /// This can be Null if the particular HTTP call does not require a body
    /// </typeparam>
    /// 
    public class BaseProjectAPI< TResult, TRequestParams> : BaseAPI<TResult, TRequestParams>
        where TResult:BaseResult
    {
        /// <summary>
        /// All Project API responses need to be in well defined format. IF there is any error this class
        /// This method stores the data in the response in a specific format 
        /// </summary>
        /// <param name="responseObj">Response Object</param>
        /// <returns>APIResult containing processed object</returns>
        override public APIResult<TResult> processResponse(HttpResponse responseObj)
        {
            // Call the base class implementation to process the response
            var retVal = base.processResponse(responseObj);

            if(retVal.Result != null
                && retVal.Error != null
                && retVal.Result.Message != null) // If there any error then update the error parameter
            {
                retVal.Error = retVal.Result.Message;
                retVal.Result = default(TResult);
            }

            return retVal;
        }



    }

}
