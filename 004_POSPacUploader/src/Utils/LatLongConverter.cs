/*
 * Converts angles to radians, and degree/minute/second or plain degree values to signed decimal
 * degrees.
 */
using POSPacUploader.Utils.Interfaces;

namespace POSPacUploader.Utils
{
    public class LatLongConverter : ILatLongConverter
    {
		public const double PI = System.Math.PI;

        public double ConvertDegreeToRadians(double angleInDegrees)
        {
            return (PI / 180) * angleInDegrees;
        }

        public double ConvertDMSToDegrees(double degrees, double minutes, double seconds, char direction)
        {
            // Only uppercase 'N' or 'E' count as positive; any other character flips the sign, so
            // 40°30'0" with 'S' gives -40.5.
            int sign = (direction == 'N' || direction == 'E') ? (1) : (-1);
            return sign * (degrees + minutes / 60 + seconds / 3600);
        }

        public double ConvertToDecimalDegree(double degrees, char direction)
        {
            int sign = (direction == 'N' || direction == 'E') ? (1) : (-1);
            return sign * degrees;
        }
    }
}
