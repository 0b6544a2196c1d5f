/*
 * Declares COM interop contracts for reading and writing LAS point files. A file object is created
 * or opened, PointsBegin takes a display filter and returns a point enumerator whose Next hands
 * out point objects, and AppendPointEx writes point objects back to the file. TypeIdentifier marks
 * these as equivalent types, which the runtime matches by GUID or by scope and name rather than by
 * assembly. The enums carry the integer codes exchanged with the native library, so their numeric
 * values must match it.
 */
namespace LASSYMBOLSLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Every interface here is IUnknown-based, so each member's declared position selects the
    /// vtable slot that is called; reordering or inserting members would call the wrong native
    /// method.
    /// </summary>
    [ComImport, Guid("440C263F-A2C0-452A-9FB2-A01561C3F030"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumLASPoint
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        int Next([MarshalAs(UnmanagedType.Interface)] out LASComPoint pointarray, [In] int max);
    }

    [ComImport, Guid("E544AFF8-F1F5-4F5A-8C5F-5639F258C361"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILASComPoint : ICoCObject
    {
        [DispId(0x60020000)]
        double x { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x60020001)]
        double y { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x60020002)]
        double z { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    [ComImport, Guid("BFCE2E46-A0EB-43DF-B837-AEB43C975C34"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILASDisplayFilter : ICoCObject
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void IncludeClassification([In] ASPRSClassification aclass, [In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void IncludeAllClassifications([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetReturnMnemonic([In] LASReturnMnemonic mnemonic);
    }

    [ComImport, Guid("0A419AB1-0C30-4C95-8A27-B25BCC3A44D8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeIdentifier]
    public interface ILASFile : ICoCObject
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool CreateByParams([In, MarshalAs(UnmanagedType.BStr)] string path, [In] LASFileVersion fileVersion, [In] LASPointFormat PointFormat, [In, MarshalAs(UnmanagedType.Interface)] LASScOffset pScOffset, [In] int estimatedNumPoints, [In, MarshalAs(UnmanagedType.Interface)] ILPSpatialReference pSR);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Open([In, MarshalAs(UnmanagedType.BStr)] string path, [In] bool readOnly, [In] bool quickOpen);
        [DispId(0x60020017)]
        LASPublicHeaderBlk PublicHeaderBlock { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumLASPoint PointsBegin([In, MarshalAs(UnmanagedType.Interface)] LASDisplayFilter pFilter, [In] bool onlyLayer0, [In] bool recycle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AppendPointEx([In, MarshalAs(UnmanagedType.Interface)] LASComPoint pPoint, bool bChangePDRF, bool bInputHas256Classes);
        [DispId(0x6002001A)]
        LPCube ExtentStr { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    [Guid("80E7D6E7-1375-40B4-8D77-516D3AF40AE6"), TypeIdentifier("a36cd8cf-85fd-42fc-8934-5c492bba3aff", "LASSYMBOLSLib.LASFileVersion")]
    public enum LASFileVersion
    {
        /// <summary>
        /// Values do not follow version order: lfv2_0 is 2, which is below lfv1_2 at 3, so
        /// comparing members with &lt; or &gt; does not compare versions.
        /// </summary>
        lfvUnknown = -1,
        lfv1_0 = 0,
        lfv1_1 = 1,
        lfv1_2 = 3,
        lfv1_3 = 4,
        lfv1_4 = 5,
        lfv2_0 = 2,
    }

    [Guid("EB3BC428-82FD-4077-BF90-68014393052B"), TypeIdentifier("a36cd8cf-85fd-42fc-8934-5c492bba3aff", "LASSYMBOLSLib.LASPointFormat")]
    public enum LASPointFormat
    {
        /// <summary>
        /// Two sentinels exist: -1 for the default format and 0xff (255) for an unknown one.
        /// </summary>
        lpfDefault = -1,
        lpf0 = 0,
        lpf1 = 1,
        /// <summary>
        /// lpf10 is declared out of sequence, but its explicit value of 10 means declaration order
        /// has no effect.
        /// </summary>
        lpf10 = 10,
        lpf2 = 2,
        lpf3 = 3,
        lpf4 = 4,
        lpf5 = 5,
        lpf6 = 6,
        lpf7 = 7,
        lpf8 = 8,
        lpf9 = 9,
        lpfUnknown = 0xff,
    }

    [Guid("30E24F5C-C209-4C68-9020-1946326B666F"), TypeIdentifier("a36cd8cf-85fd-42fc-8934-5c492bba3aff", "LASSYMBOLSLib.LASReturnMnemonic")]
    public enum LASReturnMnemonic
    {
        rmNoReturns = 0,
        rmAllReturns = 1,
        rmUnknownReturns = 2,
        rmSingleReturn = 3,
        rmFirstReturn = 4,
        rmSecondReturns = 5,
        rmThirdReturns = 6,
        rmFourthReturns = 7,
        rmFifthReturns = 8,
        rmSixthReturns = 9,
        rmSeventhReturns = 10,
        rmFirstofManyReturns = 11,
        rmMiddleReturns = 12,
        rmLastReturns = 13,
        rmLastofManyReturns = 14,
        rmSecondtoLastReturns = 15,
        /// <summary>
        /// The hex values continue the same run: 0x10 is 16, directly after 15, and rmOther ends it
        /// at 0x13, which is 19.
        /// </summary>
        rmThirdtoLastReturns = 0x10,
        rmNotFirstReturns = 0x11,
        rmNotLastReturns = 0x12,
        rmOther = 0x13,
    }
}
