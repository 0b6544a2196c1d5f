// Stand-in for LP360's COM classes (LASSYMBOLSLib), which can't run here: plain managed classes with the coclass
// names that LP360Stats creates, and the LP360 declarations that nothing else holds, with only the members the
// project calls. LASFile reads real LAS 1.2 files (point formats 0 to 3); LASFiles opens each file it is given and
// enumerates their points; LASDisplayFilter keeps the classes and the return mnemonic it is told.
using System;
using System.Collections.Generic;
using System.IO;

namespace LASSYMBOLSLib
{
    public interface ICoCObject
    {
    }

    /// <summary>ASPRS point classes (LAS 1.2); any class number 0-31 may be cast to it.</summary>
    public enum ASPRSClassification
    {
        asprsCreated = 0, asprsUnclassified = 1, asprsGround = 2, asprsLowVegetation = 3, asprsMediumVegetation = 4,
        asprsHighVegetation = 5, asprsBuilding = 6, asprsLowPoint = 7, asprsModelKeyPoint = 8, asprsWater = 9,
        asprsOverlapPoints = 12
    }

    public interface LASScOffset
    {
    }

    public interface ILPSpatialReference
    {
    }

    public interface LASPublicHeaderBlk
    {
    }

    /// <summary>Enumerates the points of a set of LAS files, file by file.</summary>
    public interface IPointEnumerator
    {
        int FileCount { get; }
        string GetFileName(int index);
        IEnumLASPoint PointsBegin(int index, LASDisplayFilter filter);
        LASFile GetFile(int index);
    }

    /// <summary>One point of a LAS file, in world coordinates.</summary>
    public class LASComPoint : ILASComPoint
    {
        public double x { get; set; }
        public double y { get; set; }
        public double z { get; set; }
        public int Intensity { get; set; }
        public int ReturnNumber { get; set; }
        public int NumberOfReturns { get; set; }
        public int Classification { get; set; }
        public int ScanAngle { get; set; }
        public int UserData { get; set; }
        public int PointSourceId { get; set; }
    }

    public class LASDisplayFilter : ILASDisplayFilter
    {
        private readonly bool[] _classes = new bool[32];
        private LASReturnMnemonic _mnemonic = LASReturnMnemonic.rmAllReturns;

        public LASDisplayFilter()
        {
            IncludeAllClassifications(true);
        }

        /// <summary>A class that a LAS 1.2 point can't hold (outside 0-31) selects no point.</summary>
        public void IncludeClassification(ASPRSClassification aclass, bool on)
        {
            if (aclass >= 0 && (int)aclass < _classes.Length)
                _classes[(int)aclass] = on;
        }

        public void IncludeAllClassifications(bool on) => Array.Fill(_classes, on);

        public void SetReturnMnemonic(LASReturnMnemonic mnemonic) => _mnemonic = mnemonic;

        public bool Passes(LASComPoint point)
        {
            int rn = point.ReturnNumber, nr = point.NumberOfReturns;
            if (!_classes[point.Classification & 0x1F])
                return false;
            switch (_mnemonic)
            {
                case LASReturnMnemonic.rmAllReturns: return true;
                case LASReturnMnemonic.rmUnknownReturns: return rn < 1 || rn > nr;
                case LASReturnMnemonic.rmSingleReturn: return nr == 1;
                case LASReturnMnemonic.rmFirstReturn: return rn == 1;
                case LASReturnMnemonic.rmSecondReturns: return rn == 2;
                case LASReturnMnemonic.rmThirdReturns: return rn == 3;
                case LASReturnMnemonic.rmFourthReturns: return rn == 4;
                case LASReturnMnemonic.rmFifthReturns: return rn == 5;
                case LASReturnMnemonic.rmSixthReturns: return rn == 6;
                case LASReturnMnemonic.rmSeventhReturns: return rn == 7;
                case LASReturnMnemonic.rmFirstofManyReturns: return rn == 1 && nr > 1;
                case LASReturnMnemonic.rmMiddleReturns: return rn > 1 && rn < nr;
                case LASReturnMnemonic.rmLastReturns: return rn == nr;
                case LASReturnMnemonic.rmLastofManyReturns: return rn == nr && nr > 1;
                case LASReturnMnemonic.rmSecondtoLastReturns: return rn == nr - 1;
                case LASReturnMnemonic.rmThirdtoLastReturns: return rn == nr - 2;
                case LASReturnMnemonic.rmNotFirstReturns: return rn != 1;
                case LASReturnMnemonic.rmNotLastReturns: return rn != nr;
                default: return false;
            }
        }
    }

    /// <summary>A LAS 1.2 file (point formats 0 to 3), read whole when opened.</summary>
    public class LASFile : ILASFile
    {
        private readonly List<LASComPoint> _points = new List<LASComPoint>();

        public string FileName { get; private set; }
        public LPCube ExtentStr { get; private set; }
        public long FirstReturnCount { get; private set; }

        public bool Open(string path, bool readOnly, bool quickOpen)
        {
            try
            {
                using (var reader = new BinaryReader(File.OpenRead(path)))
                {
                    if (new string(reader.ReadChars(4)) != "LASF")
                        return false;
                    reader.BaseStream.Seek(96, SeekOrigin.Begin);
                    uint pointOffset = reader.ReadUInt32();
                    reader.ReadUInt32();
                    int format = reader.ReadByte();
                    int recordLength = reader.ReadUInt16();
                    uint pointCount = reader.ReadUInt32();
                    FirstReturnCount = reader.ReadUInt32();
                    if (format > 3)
                        return false;
                    reader.BaseStream.Seek(131, SeekOrigin.Begin);
                    double[] scale = { reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble() };
                    double[] offset = { reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble() };
                    double maxX = reader.ReadDouble(), minX = reader.ReadDouble(), maxY = reader.ReadDouble(), minY = reader.ReadDouble();
                    double maxZ = reader.ReadDouble(), minZ = reader.ReadDouble();
                    ExtentStr = new LPCube { XMin = minX, YMin = minY, ZMin = minZ, XMax = maxX, YMax = maxY, ZMax = maxZ };

                    _points.Clear();
                    for (uint i = 0; i < pointCount; i++)
                    {
                        reader.BaseStream.Seek(pointOffset + (long)i * recordLength, SeekOrigin.Begin);
                        var point = new LASComPoint
                        {
                            x = reader.ReadInt32() * scale[0] + offset[0],
                            y = reader.ReadInt32() * scale[1] + offset[1],
                            z = reader.ReadInt32() * scale[2] + offset[2],
                            Intensity = reader.ReadUInt16()
                        };
                        int returns = reader.ReadByte();
                        point.ReturnNumber = returns & 0x07;
                        point.NumberOfReturns = (returns >> 3) & 0x07;
                        point.Classification = reader.ReadByte() & 0x1F;
                        point.ScanAngle = reader.ReadSByte();
                        point.UserData = reader.ReadByte();
                        point.PointSourceId = reader.ReadUInt16();
                        _points.Add(point);
                    }
                }
                FileName = path;
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        public IEnumLASPoint PointsBegin(LASDisplayFilter pFilter, bool onlyLayer0, bool recycle) =>
            new PointEnumeration(_points.FindAll(point => pFilter == null || pFilter.Passes(point)));

        public bool CreateByParams(string path, LASFileVersion fileVersion, LASPointFormat PointFormat, LASScOffset pScOffset, int estimatedNumPoints, ILPSpatialReference pSR) =>
            throw new NotSupportedException();

        public LASPublicHeaderBlk PublicHeaderBlock => throw new NotSupportedException();

        public bool AppendPointEx(LASComPoint pPoint, bool bChangePDRF, bool bInputHas256Classes) => throw new NotSupportedException();

        private class PointEnumeration : IEnumLASPoint
        {
            private readonly List<LASComPoint> _points;
            private int _next;

            public PointEnumeration(List<LASComPoint> points)
            {
                _points = points;
            }

            /// <summary>Hands out the next point; the count of points handed out (0 at the end).</summary>
            public int Next(out LASComPoint pointarray, int max)
            {
                pointarray = _next < _points.Count ? _points[_next++] : null;
                return pointarray == null ? 0 : 1;
            }
        }
    }

    public class LASFiles : ILASFiles, IPointEnumerator
    {
        private readonly List<LASFile> _files = new List<LASFile>();

        public bool AddFile(int index, ref LASFileProperties pFileProps)
        {
            var file = new LASFile();
            if (!file.Open(pFileProps.FileName, true, false))
                return false;
            _files.Insert(index < 0 || index > _files.Count ? _files.Count : index, file);
            return true;
        }

        public int FileCount => _files.Count;

        public string GetFileName(int index) => _files[index].FileName;

        public LASFile GetFile(int index) => _files[index];

        public IEnumLASPoint PointsBegin(int index, LASDisplayFilter filter) => _files[index].PointsBegin(filter, true, true);
    }
}
