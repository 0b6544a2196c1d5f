using Newtonsoft.Json;
using POSPacUploader.API.Models.APIResultObjects;

namespace POSPacUploader.Models.ResultObjects
{
    /// <summary>
    /// Start Upload result status enum
    /// </summary>
    public enum StartUploadStatus
    {
        /// <summary>
        /// First member, so a default-initialised value reads as SUCCESS.
        /// </summary>
        SUCCESS,
        FAILURE
    };
}
