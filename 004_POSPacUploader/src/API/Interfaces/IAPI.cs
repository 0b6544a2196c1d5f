/*
 * Contract for converting a raw HttpResponse into a typed APIResult of T.
 */
using POSPacUploader.Models;
using POSPacUploader.Models.Response;

namespace POSPacUploader.API.Interfaces
{
    public interface IAPI<T>
    {
        APIResult<T> processResponse(HttpResponse response);
    }
}
