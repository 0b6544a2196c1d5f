// Stand-in for LP360's statistics extractor (LPFiltersLib.LPStatsExtractor), which can't run here. It computes,
// over the points that pass its filter, per file or for all files and per value of the group attribute, the point
// count, the flight line, class and return counts, the header attributes asked for and, for each stat item added,
// the minimum, sum, mean, maximum, standard deviation and RMS, and writes one record per group, the group's extent
// as a polygon with those values as fields, to an ESRI shapefile.
using LASSYMBOLSLib;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using NetTopologySuite.IO.Esri.Shapefiles.Writers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace LPFiltersLib
{
    public class LPStatsExtractor
    {
        private readonly List<LPStatsItem> _statItems = new List<LPStatsItem>();
        private string _datasetFullName;

        public LASDisplayFilter PointFilter { get; set; }
        public bool SaveAsShp { get; set; }
        public bool GroupByAttribute { get; set; }
        public LASPointAttributes GroupAttribute { get; set; }
        public bool ExtractByFile { get; set; }
        public LASHeaderAttributes HeaderAttributes { get; set; }
        public bool ExtractPointCounts { get; set; }
        public bool ExtractFltlineCounts { get; set; }
        public bool ExtractPerFltlineCounts { get; set; }
        public bool ExtractNumClassUsed { get; set; }
        public bool ExtractPerClassCounts { get; set; }
        public bool ExtractNumReturnsUsed { get; set; }
        public bool ExtractPerReturnCounts { get; set; }
        public bool ExtractPointDensities { get; set; }
        public bool ExtractAreas { get; set; }

        public void AddPointStatItem(ref LPStatsItem item) => _statItems.Add(item);

        public void SetDatasetFullName(string fullName, bool overwrite) => _datasetFullName = fullName;

        public void ExecuteTask(object task, IPointEnumerator points, object features, bool selectedOnly, ILPProgress progress, bool quiet, LPExecutePCTaskMode mode, object context)
        {
            // Groups by file index (-1: all files together) and by the value of the group attribute
            var groups = new SortedDictionary<(int File, double Value), Group>();
            for (int file = 0; file < points.FileCount; file++)
            {
                progress.ProgressMessage = "Extracting statistics of '" + points.GetFileName(file) + "'";
                IEnumLASPoint enumerator = points.PointsBegin(file, PointFilter);
                while (enumerator.Next(out LASComPoint point, 1) > 0)
                {
                    var key = (ExtractByFile ? file : -1, GroupByAttribute ? ValueOf(point, GroupAttribute) : 0);
                    if (!groups.TryGetValue(key, out Group group))
                        groups[key] = group = new Group(_statItems.Count);
                    group.Add(point, _statItems.Select(item => ValueOf(point, item.att)).ToArray());
                }
            }

            // Every record has a count field for each class and return number that occurs in any record
            var classes = new SortedSet<int>(groups.Values.SelectMany(group => group.ClassCounts.Keys));
            var returns = new SortedSet<int>(groups.Values.SelectMany(group => group.ReturnCounts.Keys));
            var factory = new GeometryFactory();
            var records = groups.Select(entry => (IFeature)new Feature(ExtentPolygon(factory, entry.Value.Extent),
                Attributes(points, entry.Key.File, entry.Key.Value, entry.Value, classes, returns))).ToList();

            if (SaveAsShp)
            {
                // The fields, and their types, are those of a record of no point
                var fields = Attributes(points, 0, 0, new Group(_statItems.Count), classes, returns);
                var options = new ShapefileWriterOptions(ShapeType.Polygon, fields.GetNames().Select(name => DbfField.Create(name, fields[name].GetType())).ToArray());
                using (var writer = Shapefile.OpenWrite(Path.ChangeExtension(_datasetFullName, ".shp"), options))
                    writer.Write(records);
            }
            progress.ProgressMessage = records.Count + " statistics records written to '" + _datasetFullName + "'";
        }

        /// <summary>The group's extent as a polygon, also where the extent is a point or a line.</summary>
        private static Polygon ExtentPolygon(GeometryFactory factory, Envelope extent) => factory.CreatePolygon(new[]
        {
            new Coordinate(extent.MinX, extent.MinY), new Coordinate(extent.MinX, extent.MaxY), new Coordinate(extent.MaxX, extent.MaxY),
            new Coordinate(extent.MaxX, extent.MinY), new Coordinate(extent.MinX, extent.MinY)
        });

        /// <summary>The fields of one record: those the header attributes, the Extract settings and the stat items ask for.</summary>
        private AttributesTable Attributes(IPointEnumerator points, int file, double groupValue, Group group, SortedSet<int> classes, SortedSet<int> returns)
        {
            var headers = Enumerable.Range(0, points.FileCount).Where(index => file < 0 || index == file).Select(points.GetFile).ToList();
            var attributes = new AttributesTable();
            if ((HeaderAttributes & LASHeaderAttributes.lhaFileName) != 0)
                attributes.Add("FileName", file < 0 ? "All files" : points.GetFileName(file));
            if (GroupByAttribute)
                attributes.Add("GroupValue", groupValue);
            if (ExtractPointCounts)
                attributes.Add("PointCount", group.Count);
            if ((HeaderAttributes & LASHeaderAttributes.lhaFirstReturnCount) != 0)
                attributes.Add("FirstRet", headers.Sum(header => header.FirstReturnCount));
            if ((HeaderAttributes & LASHeaderAttributes.lhaMinZ) != 0)
                attributes.Add("HDR_MinZ", headers.Min(header => header.ExtentStr.ZMin));
            if ((HeaderAttributes & LASHeaderAttributes.lhaMaxZ) != 0)
                attributes.Add("HDR_MaxZ", headers.Max(header => header.ExtentStr.ZMax));
            if (ExtractFltlineCounts)
                attributes.Add("NumFltLine", (long)group.FlightLines.Count);
            if (ExtractNumClassUsed)
                attributes.Add("NumClasses", (long)group.ClassCounts.Count);
            if (ExtractPerClassCounts)
                foreach (int aclass in classes)
                    attributes.Add("Class_" + aclass, group.ClassCounts.GetValueOrDefault(aclass));
            if (ExtractNumReturnsUsed)
                attributes.Add("NumReturns", (long)group.ReturnCounts.Count);
            if (ExtractPerReturnCounts)
                foreach (int number in returns)
                    attributes.Add("Return_" + number, group.ReturnCounts.GetValueOrDefault(number));
            for (int i = 0; i < _statItems.Count; i++)
            {
                string name = FieldPrefix(_statItems[i].att);
                if ((_statItems[i].values & LPSumInterpValues.lpsiMinSumMean) != 0)
                {
                    attributes.Add(name + "_MIN", group.Mins[i]);
                    attributes.Add(name + "_SUM", group.Sums[i]);
                    attributes.Add(name + "_MEAN", group.Sums[i] / group.Count);
                }
                if ((_statItems[i].values & LPSumInterpValues.lpsiMaxStDevRMS) != 0)
                {
                    double mean = group.Sums[i] / group.Count, meanOfSquares = group.SumsOfSquares[i] / group.Count;
                    attributes.Add(name + "_MAX", group.Maxs[i]);
                    attributes.Add(name + "_STD", Math.Sqrt(Math.Max(0, meanOfSquares - mean * mean)));
                    attributes.Add(name + "_RMS", Math.Sqrt(meanOfSquares));
                }
            }
            return attributes;
        }

        /// <summary>dBASE field names hold at most 10 characters: a short prefix for each attribute.</summary>
        private static string FieldPrefix(LASPointAttributes attribute)
        {
            switch (attribute)
            {
                case LASPointAttributes.lpaElevation: return "Z";
                case LASPointAttributes.lpaIntensity: return "INT";
                case LASPointAttributes.lpaScanAngle: return "SCAN";
                default: return attribute.ToString().Substring(3, Math.Min(5, attribute.ToString().Length - 3)).ToUpperInvariant();
            }
        }

        private static double ValueOf(LASComPoint point, LASPointAttributes attribute)
        {
            switch (attribute)
            {
                case LASPointAttributes.lpaElevation: return point.z;
                case LASPointAttributes.lpaClassification: return point.Classification;
                case LASPointAttributes.lpaIntensity: return point.Intensity;
                case LASPointAttributes.lpaPointSource: return point.PointSourceId;
                case LASPointAttributes.lpaReturn: return point.ReturnNumber;
                case LASPointAttributes.lpaNumReturns: return point.NumberOfReturns;
                case LASPointAttributes.lpaScanAngle: return point.ScanAngle;
                case LASPointAttributes.lpaUserData: return point.UserData;
                default: throw new NotSupportedException("Statistics of " + attribute + " are not supported");
            }
        }

        private class Group
        {
            public long Count;
            public readonly Envelope Extent = new Envelope();
            public readonly HashSet<int> FlightLines = new HashSet<int>();
            public readonly SortedDictionary<int, long> ClassCounts = new SortedDictionary<int, long>(), ReturnCounts = new SortedDictionary<int, long>();
            public readonly double[] Mins, Maxs, Sums, SumsOfSquares;

            public Group(int items)
            {
                Mins = Enumerable.Repeat(double.MaxValue, items).ToArray();
                Maxs = Enumerable.Repeat(double.MinValue, items).ToArray();
                Sums = new double[items];
                SumsOfSquares = new double[items];
            }

            public void Add(LASComPoint point, double[] values)
            {
                Count++;
                Extent.ExpandToInclude(point.x, point.y);
                FlightLines.Add(point.PointSourceId);
                ClassCounts[point.Classification] = ClassCounts.GetValueOrDefault(point.Classification) + 1;
                ReturnCounts[point.ReturnNumber] = ReturnCounts.GetValueOrDefault(point.ReturnNumber) + 1;
                for (int i = 0; i < values.Length; i++)
                {
                    Mins[i] = Math.Min(Mins[i], values[i]);
                    Maxs[i] = Math.Max(Maxs[i], values[i]);
                    Sums[i] += values[i];
                    SumsOfSquares[i] += values[i] * values[i];
                }
            }
        }
    }
}
