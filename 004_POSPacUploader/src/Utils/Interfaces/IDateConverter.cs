/*
 * Declares conversions between DateTime and a double year value in both directions, plus a
 * per-year day count.
 */
using System;

namespace POSPacUploader.Utils.Interfaces
{
    public interface IDateConverter
    {
        DateTime FromDecimalYearToDateTime(double year);
        double FromDateTimeToDecimalYear(DateTime date);
        double DaysInYear(int year);
    }
}
