/*
 * Declares conversions of degree values and a direction letter to decimal degrees, and of angles
 * in degrees to radians.
 */
namespace POSPacUploader.Utils.Interfaces
{
    public interface ILatLongConverter
    {
        double ConvertToDecimalDegree(double degrees, char direction);
        double ConvertDMSToDegrees(double degrees, double minutes, double seconds, char direction);
        double ConvertDegreeToRadians(double angle);
    }
}
