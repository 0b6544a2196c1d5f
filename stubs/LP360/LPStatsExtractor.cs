// Stand-in for LP360's statistics extractor (LPFiltersLib.LPStatsExtractor), which can't run here. It computes,
// over the points that pass its filter, per file or for all files and per value of the group attribute, the point
// count and, for each stat item added, the minimum, mean, maximum and standard deviation, and writes one record per
// group, the group's extent as a polygon with those values as fields, to an ESRI shapefile.
using LASSYMBOLSLib;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;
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
            var groups = new SortedDictionary<(string File, double Value), Group>();
            for (int file = 0; file < points.FileCount; file++)
            {
                string fileName = ExtractByFile ? points.GetFileName(file) : "All files";
                progress.ProgressMessage = "Extracting statistics of '" + points.GetFileName(file) + "'";
                IEnumLASPoint enumerator = points.PointsBegin(file, PointFilter);
                while (enumerator.Next(out LASComPoint point, 1) > 0)
                {
                    var key = (fileName, GroupByAttribute ? ValueOf(point, GroupAttribute) : 0);
                    if (!groups.TryGetValue(key, out Group group))
                        groups[key] = group = new Group(_statItems.Count);
                    group.Add(point, _statItems.Select(item => ValueOf(point, item.att)).ToArray());
                }
            }

            var factory = new GeometryFactory();
            var records = new List<IFeature>();
            foreach (var entry in groups)
            {
                Group group = entry.Value;
                var attributes = new AttributesTable { { "FileName", entry.Key.File } };
                if (GroupByAttribute)
                    attributes.Add("GroupValue", entry.Key.Value);
                attributes.Add("PointCount", group.Count);
                for (int i = 0; i < _statItems.Count; i++)
                {
                    string name = FieldPrefix(_statItems[i].att);
                    double mean = group.Sums[i] / group.Count;
                    if ((_statItems[i].values & LPSumInterpValues.lpsiMinSumMean) != 0)
                    {
                        attributes.Add(name + "_MIN", group.Mins[i]);
                        attributes.Add(name + "_MEAN", mean);
                    }
                    if ((_statItems[i].values & LPSumInterpValues.lpsiMaxStDevRMS) != 0)
                    {
                        attributes.Add(name + "_MAX", group.Maxs[i]);
                        attributes.Add(name + "_STD", Math.Sqrt(Math.Max(0, group.SumsOfSquares[i] / group.Count - mean * mean)));
                    }
                }
                records.Add(new Feature(factory.ToGeometry(group.Extent), attributes));
            }

            if (SaveAsShp)
                Shapefile.WriteAllFeatures(records, Path.ChangeExtension(_datasetFullName, ".shp"));
            progress.ProgressMessage = records.Count + " statistics records written to '" + _datasetFullName + "'";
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
