/*
 * Generic wrapper pairing a typed Result with an Error string.
 */
namespace POSPacUploader.Models
{
	public class APIResult<T>
	{
		public T Result { get; set; }
		public string Error { get; set; }
	}
}
