using POSPacUploader.API.Interfaces;
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.Models;
using System;

namespace POSPacUploader.API
{
    /// <summary>
    /// GET with no body. The project ID is carried in the path.
    /// </summary>
    public class GetProjectStatusAPI : BaseProjectAPI<GetProjectStatusResult, object>, IGetProjectStatusAPI
    {
        
        public GetProjectStatusAPI()
        {
            ApiMethod = "GET";
        }


        /// <summary>
        /// This method gets the status of a project 
        /// </summary>
        /// <param name="restClient">Rest Client</param>
        /// <param name="accessToken">Access token</param>
        /// <param name="projectID">ID of the Project</param>
        /// <returns>APIResult containing the status of the project</returns>
        public APIResult<GetProjectStatusResult> GetProjectStatus(IRestClient restClient,
                                                    string accessToken,
                                                    string projectID)
        {
            if(restClient == null || accessToken == null || projectID == null)
            {
                throw new ArgumentNullException("RestClient or accessToken or Project ID is null");
            }

            // Assigned fresh on each call, e.g. projectID "42" gives "/api/projects/status/42". An
            // empty ID passes the null check.
            ApiPath = "/api/projects/status/" + projectID;
            AuthorizationString = BEARER_STRING + accessToken;
            return BuildAndExecuteRequest(restClient, null);
        }

    }

    
}
