/*
 * Declares a COM interop struct that holds two library records in fixed sequential order with
 * 4-byte packing.
 */
namespace LPFiltersLib
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("a22bf70a-5ef8-4438-bb13-503f5544ff58", "LPFiltersLib.LPStatsItem")]
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [Guid("C4C187E9-142E-487D-85B9-CE3A9EFBC39E")]
    public struct LPStatsItem
    {
        /// <summary>
        /// Field order matters, because sequential layout places these fields in declared order in
        /// native memory.
        /// </summary>
        public LASSYMBOLSLib.LASPointAttributes att;
        public LASSYMBOLSLib.LPSumInterpValues values;
    }
}
