/*
 * Reads a RINEX observation file as text to get a mission start time and an approximate location.
 * It looks for the TIME OF FIRST OBS and APPROX POSITION XYZ header lines and, when the header
 * time is unusable, falls back to epoch lines that start with '>'. getMissionTime turns the chosen
 * time line into Unix seconds, and the ECEF position is converted to WGS-84 latitude, longitude
 * and altitude. Unlike POSFileParser, failures here propagate as exceptions.
 */
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.Models.OperationResultObjects;
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace POSPacUploader.OperationControl.OperationUtils
{
    public class RinexFileParser : IPositionFileParser
    {
        public PositionFileParseResult ParsePositionFile(string filePath)
        {
            string line;
            string approxPosition = null;
            string timeOfFirstObs = null;
            string firstObs = null;
            string secondObs = null;
            using (StreamReader file = new StreamReader(filePath))
            {
                while ((line = file.ReadLine()) != null)
                {
                    if (line.Contains("TIME OF FIRST OBS"))
                    {
                        timeOfFirstObs = line;
                    }
                    if (line.Contains("APPROX POSITION XYZ"))
                    {
                        approxPosition = line;
                    }
                    // Stops once both header lines are known and the header time does not contain
                    // 1980; otherwise scanning continues into the epoch records.
                    if (timeOfFirstObs != null && approxPosition != null && !timeOfFirstObs.Contains("1980"))
                    {
                        break;
                    }
                    // The first epoch line is kept. At the second, the first is used unless the
                    // second lacks 1980 and lies more than a day later, in which case the second
                    // is taken.
                    if (line.StartsWith(">"))
                    {
                        if (firstObs == null)
                        {
                            firstObs = line;
                        }
                        else if (firstObs != null && secondObs == null)
                        {
                            secondObs = line;
                            if (secondObs.Contains("1980") || !isGreaterThanADay(firstObs, secondObs))
                            {
                                timeOfFirstObs = firstObs;
                                break;
                            }
                            else
                            {
                                timeOfFirstObs = secondObs;
                                break;
                            }
                        }
                    }
                }
            }
            // If the loop found no time line, timeOfFirstObs is null and getMissionTime throws; a
            // missing position only gives a null MissionLocation.
            return new PositionFileParseResult()
            {
                MissionTime = getMissionTime(timeOfFirstObs),
                MissionLocation = convert_ecef_to_wgs84(approxPosition),
                ProductModel = "RINEX"
            };
        }

        public bool isGreaterThanADay(string firstObs, string secondObs)
        {
            // Both lines become Unix-second strings, and the gap must exceed 86400 seconds
            // strictly.
            string firstObsTime = getMissionTime(firstObs);
            string secondObsTime = getMissionTime(secondObs);
            var diffOfObs = double.Parse(secondObsTime) - double.Parse(firstObsTime);
            if (diffOfObs > (24 * 60 * 60))
            {
                return true;
            }
            return false;
        }

        public string getMissionTime(string timeOfFirstObs)
        {
            // Splitting on whitespace puts the year at index 1 for both line shapes: header lines
            // start with spaces, leaving an empty index 0, and epoch lines leave ">" there. For ">
            // 1970 01 02 00 00 30.5" the seconds truncate to 30, giving "86430".
            string[] tofo = Regex.Split(timeOfFirstObs, "\\s+");
            DateTime unixTime = new DateTime(int.Parse(tofo[1]), int.Parse(tofo[2]),
                int.Parse(tofo[3]),
                int.Parse(tofo[4]), int.Parse(tofo[5]), (int)decimal.Parse(tofo[6], CultureInfo.InvariantCulture));
            return unixTime.Subtract(new DateTime(1970, 1, 1)).TotalSeconds.ToString();
        }

        public ProjectMissionLocation convert_ecef_to_wgs84(string approxPosition)
        {
            if (approxPosition == null)
            {
                return null;
            }
            // The header line starts with spaces, so X, Y and Z sit at indices 1 to 3.
            string[] ax = Regex.Split(approxPosition, "\\s+");
            double x = Convert.ToDouble(ax[1], CultureInfo.InvariantCulture);
            double y = Convert.ToDouble(ax[2], CultureInfo.InvariantCulture);
            double z = Convert.ToDouble(ax[3], CultureInfo.InvariantCulture);
            double lon = 0, lat = 0, alt = 0;
            double rad = 6378137.0;     //WGS-84 radius
            double e = 8.1819190842622e-2; //WGS-84 eccentricity
            // Bowring's closed-form conversion: b is the semi-minor axis, epp the second
            // eccentricity, p the distance from the polar axis, th an auxiliary angle and q the
            // prime-vertical radius used for height. For X=6378137, Y=0, Z=0 it gives p=rad, th=0,
            // lat=0, lon=0, q=rad and alt=0.
            double b = Math.Sqrt(Math.Pow(rad, 2) * (1 - Math.Pow(e, 2)));
            double epp = Math.Sqrt((Math.Pow(rad, 2) - Math.Pow(b, 2)) / Math.Pow(b, 2));
            double p = Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2));
            double th = Math.Atan2(rad * z, b * p);
            lon = Math.Atan2(y, x);
            lat = Math.Atan2((z + Math.Pow(epp, 2) * b * Math.Pow(Math.Sin(th), 3)), (p - Math.Pow(e, 2) * rad * Math.Pow(Math.Cos(th), 3)));
            double q = rad / (Math.Sqrt(1 - Math.Pow(e, 2) * Math.Pow(Math.Sin(lat), 2)));
            alt = (p / Math.Cos(lat)) - q;
            lon = lon % (2 * Math.PI);
            // Within a metre of the polar axis p/cos(lat) is unstable, so height is taken as the
            // distance along Z minus the semi-minor axis.
            if (Math.Abs(x) < 1 && Math.Abs(y) < 1)
            {
                alt = Math.Abs(z) - b;
            }
            lon = (lon * 180) / Math.PI;
            lat = (lat * 180) / Math.PI;
            return new ProjectMissionLocation() { Latitude = lat.ToString(CultureInfo.InvariantCulture), Longitude = lon.ToString(CultureInfo.InvariantCulture), Altitude = alt.ToString(CultureInfo.InvariantCulture) };
        }
    }
}
