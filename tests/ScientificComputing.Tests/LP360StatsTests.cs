using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Shapefiles.Readers;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace ScientificComputing.Tests
{
    public class LP360StatsTests
    {
        private static string LP360Stats => Path.Combine(ProgramRunner.OutputOf("003_Lib"), "LP360Stats.dll");

        /// <summary>The extent of a group on one line, or of one point, is a polygon of no area: read it as written.</summary>
        private static readonly ShapefileReaderOptions ExtentsAsWritten = new ShapefileReaderOptions { GeometryBuilderMode = GeometryBuilderMode.IgnoreInvalidShapes };

        /// <summary>Writes a LAS 1.2 file, point format 0, of points (x, y, z, intensity, return number, number of returns, class, point source).</summary>
        private static void WriteLas(string path, params (double X, double Y, double Z, int Intensity, int Return, int Returns, int Class, int Source)[] points)
        {
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                var header = new byte[227];
                "LASF"u8.ToArray().CopyTo(header, 0);
                header[24] = 1;
                header[25] = 2;
                BitConverter.GetBytes((ushort)227).CopyTo(header, 94);
                BitConverter.GetBytes(227u).CopyTo(header, 96);
                BitConverter.GetBytes((ushort)20).CopyTo(header, 105);
                BitConverter.GetBytes((uint)points.Length).CopyTo(header, 107);
                BitConverter.GetBytes((uint)points.Count(p => p.Return == 1)).CopyTo(header, 111);
                for (int i = 0; i < 3; i++)
                    BitConverter.GetBytes(0.01).CopyTo(header, 131 + 8 * i);
                double[] extent = { points.Max(p => p.X), points.Min(p => p.X), points.Max(p => p.Y), points.Min(p => p.Y), points.Max(p => p.Z), points.Min(p => p.Z) };
                for (int i = 0; i < 6; i++)
                    BitConverter.GetBytes(extent[i]).CopyTo(header, 179 + 8 * i);
                writer.Write(header);
                foreach (var p in points)
                {
                    writer.Write((int)Math.Round(p.X * 100));
                    writer.Write((int)Math.Round(p.Y * 100));
                    writer.Write((int)Math.Round(p.Z * 100));
                    writer.Write((ushort)p.Intensity);
                    writer.Write((byte)(p.Return | (p.Returns << 3)));
                    writer.Write((byte)p.Class);
                    writer.Write((sbyte)0);
                    writer.Write((byte)0);
                    writer.Write((ushort)p.Source);
                }
            }
        }

        /// <summary>a.las: 4 points over 10 x 5, classes 2 and 5, first and second returns, 3 flight lines; b.las: 2 points over 2 x 4.</summary>
        private static string WriteFolder()
        {
            string folder = ProgramRunner.NewTempFolder();
            WriteLas(Path.Combine(folder, "a.las"), (0, 0, 10, 100, 1, 2, 2, 1), (10, 0, 12, 110, 2, 2, 2, 1), (10, 5, 20, 120, 1, 1, 5, 2), (0, 5, 30, 130, 1, 2, 5, 3));
            WriteLas(Path.Combine(folder, "b.las"), (100, 100, 1, 50, 1, 1, 2, 7), (102, 104, 3, 60, 1, 1, 2, 7));
            return folder;
        }

        [Fact]
        public void AsciiStatistics_OfEachFileAndOfTheFolder()
        {
            string folder = WriteFolder();

            ProgramRunner.Run(LP360Stats, folder, "/p", folder, "/s", "i", "/ft", "ascii", "/o", Path.Combine(folder, "each.txt"));
            ProgramRunner.Run(LP360Stats, folder, "/p", folder, "/s", "a", "/ft", "ascii", "/o", Path.Combine(folder, "all.txt"));

            var each = File.ReadAllLines(Path.Combine(folder, "each.txt"));
            Assert.Equal("FileName,PointCount,MinZ,MaxZ,Area,Density", each[0]);
            Assert.Equal(new[] { Path.Combine(folder, "a.las") + ",4,10,30,50.000, .080", Path.Combine(folder, "b.las") + ",2,1,3,8.000, .250" }, each.Skip(1).OrderBy(l => l));
            Assert.Equal(new[] { "FileName,PointCount,MinZ,MaxZ,Area,Density", folder + ",6,1,30,58.000,.103" }, File.ReadAllLines(Path.Combine(folder, "all.txt")));

            // the class filter holds for text too, and a folder's upper-case .LAS files are found
            File.Move(Path.Combine(folder, "b.las"), Path.Combine(folder, "B.LAS"));
            ProgramRunner.Run(LP360Stats, folder, "/p", folder, "/s", "a", "/c", "2", "/ft", "ascii", "/o", Path.Combine(folder, "class2.txt"));
            Assert.Equal(folder + ",4,1,12,58.000,.069", File.ReadAllLines(Path.Combine(folder, "class2.txt"))[1]);
        }

        [Fact]
        public void ShapefileStatistics_GroupedByClass_OneRecordPerClass()
        {
            string folder = WriteFolder();

            var (_, output) = ProgramRunner.Run(LP360Stats, folder, "/f", Path.Combine(folder, "a.las"), "/g", "c", "/o", Path.Combine(folder, "out.shp"));

            Assert.Contains("Computing statistics completed.", output);
            var records = Shapefile.ReadAllFeatures(Path.Combine(folder, "out.shp"), ExtentsAsWritten).OrderBy(f => Convert.ToDouble(f.Attributes["GroupValue"])).ToArray();
            Assert.Equal(new[] { 2.0, 5.0 }, records.Select(f => Convert.ToDouble(f.Attributes["GroupValue"])));
            Assert.Equal(new[] { 2.0, 2.0 }, records.Select(f => Convert.ToDouble(f.Attributes["PointCount"])));
            Assert.Equal(new[] { 10.0, 20.0 }, records.Select(f => Convert.ToDouble(f.Attributes["Z_MIN"])));
            Assert.Equal(new[] { 11.0, 25.0 }, records.Select(f => Convert.ToDouble(f.Attributes["Z_MEAN"])));
            Assert.Equal(new[] { 12.0, 30.0 }, records.Select(f => Convert.ToDouble(f.Attributes["Z_MAX"])));
            Assert.Equal(new[] { 1.0, 5.0 }, records.Select(f => Convert.ToDouble(f.Attributes["Z_STD"])));
            Assert.Equal(new[] { 22.0, 50.0 }, records.Select(f => Convert.ToDouble(f.Attributes["Z_SUM"])));
            Assert.Equal(Math.Sqrt(122), Convert.ToDouble(records[0].Attributes["Z_RMS"]), 9);
            Assert.Equal(Math.Sqrt(650), Convert.ToDouble(records[1].Attributes["Z_RMS"]), 9);
            Assert.Equal(new[] { 2.0, 0.0 }, records.Select(f => Convert.ToDouble(f.Attributes["Class_2"])));
            Assert.Equal(new[] { 1.0, 2.0 }, records.Select(f => Convert.ToDouble(f.Attributes["Return_1"])));
            Assert.Equal(new[] { 1.0, 2.0 }, records.Select(f => Convert.ToDouble(f.Attributes["NumFltLine"])));
            Assert.Equal(new[] { 3.0, 3.0 }, records.Select(f => Convert.ToDouble(f.Attributes["FirstRet"])));
            Assert.Equal(10.0, records[0].Geometry.EnvelopeInternal.Width);
            Assert.Equal(0.0, records[0].Geometry.EnvelopeInternal.Height);
        }

        [Fact]
        public void ShapefileStatistics_KeepOnlyTheClassesAndReturnsAskedFor()
        {
            string folder = WriteFolder();

            ProgramRunner.Run(LP360Stats, folder, "/f", Path.Combine(folder, "a.las"), "/c", "2", "/o", Path.Combine(folder, "class2.shp"));
            ProgramRunner.Run(LP360Stats, folder, "/f", Path.Combine(folder, "a.las"), "/r", "first", "/o", Path.Combine(folder, "first.shp"));

            var class2 = Shapefile.ReadAllFeatures(Path.Combine(folder, "class2.shp"), ExtentsAsWritten).Single();
            Assert.Equal(2.0, Convert.ToDouble(class2.Attributes["PointCount"]));
            Assert.Equal(12.0, Convert.ToDouble(class2.Attributes["Z_MAX"]));
            var first = Shapefile.ReadAllFeatures(Path.Combine(folder, "first.shp"), ExtentsAsWritten).Single();
            Assert.Equal(3.0, Convert.ToDouble(first.Attributes["PointCount"]));
            Assert.Equal(20.0, Convert.ToDouble(first.Attributes["Z_MEAN"]));
        }

        [Fact]
        public void ShapefileStatistics_OfAOnePointGroupOrOfNoPoint_AreWritten()
        {
            string folder = WriteFolder();

            var (_, output) = ProgramRunner.Run(LP360Stats, folder, "/f", Path.Combine(folder, "a.las"), "/g", "rn", "/o", Path.Combine(folder, "returns.shp"));
            Assert.Contains("2 statistics records written", output);
            var secondReturn = Shapefile.ReadAllFeatures(Path.Combine(folder, "returns.shp"), ExtentsAsWritten).Single(f => Convert.ToDouble(f.Attributes["GroupValue"]) == 2);
            Assert.Equal("MultiPolygon", secondReturn.Geometry.GeometryType);
            Assert.Equal(new Envelope(10, 10, 0, 0), secondReturn.Geometry.EnvelopeInternal);

            // Class 34 is no class of a LAS 1.2 point: no point passes, not even the class-2 points of b.las
            (_, output) = ProgramRunner.Run(LP360Stats, folder, "/f", Path.Combine(folder, "b.las"), "/c", "34", "/o", Path.Combine(folder, "none.shp"));
            Assert.Contains("0 statistics records written", output);
            Assert.Contains("Computing statistics completed.", output);
            Assert.Empty(Shapefile.ReadAllFeatures(Path.Combine(folder, "none.shp"), ExtentsAsWritten));
        }

        [Fact]
        public void MissingArgumentsOutputOrFiles_AreReported()
        {
            string folder = ProgramRunner.NewTempFolder();

            var (_, output) = ProgramRunner.Run(LP360Stats, folder);
            Assert.Contains("Invalid command arguments", output);
            Assert.Contains("Usage Instructions for LP360Stats", output);

            (_, output) = ProgramRunner.Run(LP360Stats, folder, "/p", folder);
            Assert.Contains("No output file provided", output);

            (_, output) = ProgramRunner.Run(LP360Stats, folder, "/p", folder, "/ft", "ascii", "/o", Path.Combine(folder, "out.txt"));
            Assert.Contains("Cannot find las files in the specified folder", output);

            // a file that can't be opened ends the run, and what was written stays
            (_, output) = ProgramRunner.Run(LP360Stats, folder, "/f", Path.Combine(folder, "missing.las"), "/ft", "ascii", "/o", Path.Combine(folder, "out.txt"));
            Assert.Contains("Unable to open", output);
            Assert.Equal(new[] { "FileName,PointCount,MinZ,MaxZ,Area,Density" }, File.ReadAllLines(Path.Combine(folder, "out.txt")));
        }
    }
}
