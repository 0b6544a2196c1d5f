/*
 * Declares the COM interop types that managed code uses to pass LAS file records, extents and
 * progress state to and from a native component. Both interfaces are IUnknown-based, so calls go
 * through vtable slots in declaration order, and reordering members would misroute calls. The
 * structs use sequential layout with 8-byte packing so their fields line up with the native
 * records. LASFileProperties embeds an LPExtent and two LASFileFlags fields, and ILASFiles.AddFile
 * takes it by reference.
 */
namespace LASSYMBOLSLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("23044160-0B80-40FF-A529-37E9017C603A")]
    [ComImport, TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILASFiles
    {
        /// <summary>
        /// Without PreserveSig, a failing HRESULT surfaces as an exception and the bool is the
        /// method's out return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AddFile([In] int index, [In] ref LASFileProperties pFileProps);
    }

    [Guid("72DBC8EE-A846-46A7-BCFE-5409843A95BD")]
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeIdentifier]
    public interface ILPProgress
    {
        [DispId(1610678272)]
        bool CancelRequested { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1610678273)]
        string ProgressMessage { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1610678275)]
        double ProgressAmount { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }
    }

    [Guid("DDB7A4DD-4B11-4AEF-90E5-C2F0B8827B87")]
    [TypeIdentifier("a36cd8cf-85fd-42fc-8934-5c492bba3aff", "LASSYMBOLSLib.LASFileFlags")]
    public enum LASFileFlags
    {
        /// <summary>
        /// Each value is a single bit, so values can be combined with bitwise OR, for example
        /// lpfFileName | lpfExtent gives 0x21.
        /// </summary>
        lpfFileName = 1,
        lpfLoaded = 2,
        lpfValid = 4,
        lpfIndexed = 8,
        lpfReadWrite = 0x10,
        lpfExtent = 0x20,
        lpfDeleted = 0x40,
        lpfAdded = 0x80,
        lpfSelected = 0x100,
        lpfIndexDated = 0x200,
        lpfEntityID = 0x400,
        lpfLASFile = 0x800,
        lpfLPLASFile = 0x1000,
        lpfHeader = 0x2000,
        lpfState = 0x4000
    }

    [Guid("31DD5A8C-5CDF-46CA-B004-07FB32980DAD")]
    [TypeIdentifier("a36cd8cf-85fd-42fc-8934-5c492bba3aff", "LASSYMBOLSLib.LASFileProperties")]
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct LASFileProperties
    {
        /// <summary>
        /// mask and state share the LASFileFlags type, so each can hold a bitwise combination of
        /// its values.
        /// </summary>
        public LASFileFlags mask;
        [MarshalAs(UnmanagedType.BStr)]
        public string FileName;
        public LPExtent Extent;
        public LASFileFlags state;
        public int entityid;
        /// <summary>
        /// nint is 4 bytes in a 32-bit process and 8 in a 64-bit one, so this field's size depends
        /// on the process bitness.
        /// </summary>
        public nint pLASFile;
    }

    [Guid("E9A719E7-E858-4827-A4DC-7734B42404BD")]
    [TypeIdentifier("a36cd8cf-85fd-42fc-8934-5c492bba3aff", "LASSYMBOLSLib.LASHeaderAttributes")]
    public enum LASHeaderAttributes
    {
        /// <summary>
        /// Each member is a distinct single bit up to 0x800000, so any combination still fits in an
        /// int.
        /// </summary>
        HA_FileSignature = 1,
        HA_FileSourceID = 2,
        HA_GlobalEncoding = 4,
        HA_ProjectGUID = 8,
        HA_Version = 0x10,
        HA_SystemIdentifier = 0x20,
        HA_GeneratingSoftware = 0x40,
        HA_FileCreateDay = 0x80,
        HA_FileCreateYear = 0x100,
        HA_HeaderSize = 0x200,
        HA_OffsetPointData = 0x400,
        HA_NumVLRs = 0x800,
        HA_PointFormatID = 0x1000,
        HA_PointDataRecLength = 0x2000,
        HA_NumPointRecords = 0x4000,
        HA_NumPointsByReturn = 0x8000,
        HA_ScaleFactor = 0x10000,
        HA_Offset = 0x20000,
        HA_Extent = 0x40000,
        HA_Filename = 0x80000,
        lhaFileName = 0x100000,
        lhaFirstReturnCount = 0x200000,
        lhaMinZ = 0x400000,
        lhaMaxZ = 0x800000
    }

    [Guid("DE609E4A-DBF0-46AD-8B8C-176FC5A7C699")]
    [TypeIdentifier("a36cd8cf-85fd-42fc-8934-5c492bba3aff", "LASSYMBOLSLib.LASPointAttributes")]
    public enum LASPointAttributes
    {
        /// <summary>
        /// Unlike the flag enums, these values count up from 0 (lpaElevation = 0 to lpsInfrared =
        /// 13), so each value names exactly one attribute and values cannot be combined.
        /// </summary>
        lpaElevation,
        lpaClassification,
        lpaIntensity,
        lpaPointSource,
        lpaReturn,
        lpaNumReturns,
        lpaRGB,
        lpaScanAngle,
        lpaUserData,
        lpaGPSTime,
        lpaRedBand,
        lpaGreenBand,
        lpsBlueBand,
        lpsInfrared
    }

    [Guid("D069BA8D-35F8-4B30-8358-593A471968FA")]
    [TypeIdentifier("a36cd8cf-85fd-42fc-8934-5c492bba3aff", "LASSYMBOLSLib.LPCube")]
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct LPCube
    {
        /// <summary>
        /// The first four fields use the same order and types as LPExtent, so the two structs share
        /// a prefix layout, and the Z range follows.
        /// </summary>
        public double XMin;
        public double YMin;
        public double XMax;
        public double YMax;
        public double ZMin;
        public double ZMax;
    }

    [Guid("9458D0D7-E7C8-4695-97AC-344302B7E4CF")]
    [TypeIdentifier("a36cd8cf-85fd-42fc-8934-5c492bba3aff", "LASSYMBOLSLib.LPExecutePCTaskMode")]
    public enum LPExecutePCTaskMode
    {
        /// <summary>
        /// Values count up from 0, so a default-initialized value equals LPExecutePCTUnknown.
        /// </summary>
        LPExecutePCTUnknown,
        RunByProject,
        RunByFeatureLayer,
        RunByFeatureLayerIndirect,
        RunFromCommandLine,
        RunProgrammatically,
        RunRecoverTask
    }

    [TypeIdentifier("a36cd8cf-85fd-42fc-8934-5c492bba3aff", "LASSYMBOLSLib.LPExtent")]
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    [Guid("2548F265-158F-4925-9E90-E750EED4F23F")]
    public struct LPExtent
    {
        public double XMin;
        public double YMin;
        public double XMax;
        public double YMax;
    }

    [Guid("5CCC132E-EA54-48F8-B743-2EAD1D185E3A")]
    [TypeIdentifier("a36cd8cf-85fd-42fc-8934-5c492bba3aff", "LASSYMBOLSLib.LPSumInterpValues")]
    public enum LPSumInterpValues
    {
        /// <summary>
        /// These are single bits from 1 to 0x800, so several values can be requested at once with
        /// bitwise OR.
        /// </summary>
        sumValueMeanZ = 1,
        sumValueMinZ = 2,
        sumValueMaxZ = 4,
        sumValueClosestZ = 8,
        sumValueSurfaceZ = 0x10,
        sumValueStdDev = 0x20,
        sumValueMedian = 0x40,
        sumValueVariance = 0x80,
        sumValueConstantZ = 0x100,
        sumValueMedianZ = 0x200,
        lpsiMinSumMean = 0x400,
        lpsiMaxStDevRMS = 0x800
    }
}
