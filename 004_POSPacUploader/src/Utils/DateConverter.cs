/*
 * Converts between DateTime values and decimal years, where the fraction counts the days elapsed
 * within a 365- or 366-day year.
 */
using System;
using POSPacUploader.Utils.Interfaces;

namespace POSPacUploader.Utils
{
    public class DateConverter : IDateConverter
    {
        public double DaysInYear(int year)
        {
            if (!DateTime.IsLeapYear(year))
            {
                return 365.0;
            }
            return 366.0;
        }
        public DateTime FromDecimalYearToDateTime(double year)
        {
            var integralPart = (int)(year);
            // The +1 here and the -1 below cancel. In a 365-day year, a fraction of .5 gives
            // 182.5, which rounds to 183 days after January 1.
            var days = (int)Math.Round((year - integralPart) * DaysInYear(integralPart), 0, MidpointRounding.AwayFromZero) + 1;

            return (new DateTime(integralPart, 1, 1)).AddDays(days - 1);
        }

        public double FromDateTimeToDecimalYear(DateTime date)
        {
            // MinValue maps to 0.0; time of day is ignored for every other date.
            if (date == DateTime.MinValue)
            {
                return 0.0;
            }
            return Math.Round(date.Year + (date.DayOfYear - 1) / DaysInYear(date.Year), 6, MidpointRounding.AwayFromZero);
        }
    }
}
