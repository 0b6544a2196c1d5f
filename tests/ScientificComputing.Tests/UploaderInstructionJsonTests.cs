using Newtonsoft.Json.Linq;
using System.IO;
using System.Linq;
using Xunit;

namespace ScientificComputing.Tests
{
    public class UploaderInstructionJsonTests
    {
        internal static string Uploader => Path.Combine(ProgramRunner.OutputOf("004_POSPacUploader"), "POSPacCloud.dll");

        /// <summary>A posbat with four position files, of which it names the second to the third, and one base station file.</summary>
        internal static string WriteProject(string folder, string lastPosFile = "mission_003.pos", string processXml = null)
        {
            Directory.CreateDirectory(Path.Combine(folder, "pos"));
            Directory.CreateDirectory(Path.Combine(folder, "base"));
            for (int i = 1; i <= 4; i++)
                File.WriteAllText(Path.Combine(folder, "pos", $"mission_00{i}.pos"), "position data " + i);
            File.WriteAllText(Path.Combine(folder, "base", "base1.T02"), "base data");
            processXml = processXml ?? $@"<Process><GnssMode>SingleBase</GnssMode><SingleBaseList><BatchBaseStationCoordinateInfo>
                <StationID>B1</StationID><DataFile>{folder}/base/base1.T02</DataFile></BatchBaseStationCoordinateInfo></SingleBaseList></Process>";
            string posbat = Path.Combine(folder, "project.posbat");
            File.WriteAllText(posbat, $@"<?xml version=""1.0""?>
<Batch><Project><Name>TestProject</Name>
  <Extract><FirstPosFile>{folder}/pos/mission_002.pos</FirstPosFile><LastPosFile>{folder}/pos/{lastPosFile}</LastPosFile></Extract>
  {processXml}
</Project></Batch>");
            return posbat;
        }

        [Fact]
        public void Version_PrintsVersionAndExitsZero()
        {
            var (exitCode, output) = ProgramRunner.Run(Uploader, ProgramRunner.NewTempFolder(), "-v");
            Assert.True(exitCode == 0, output);
            Assert.Contains("0.0.70", output);
        }

        [Fact]
        public void UnknownArguments_PrintUsage()
        {
            var (_, output) = ProgramRunner.Run(Uploader, ProgramRunner.NewTempFolder(), "--bogus");
            Assert.Contains("usage: POSPacCloud", output);
            Assert.Contains("-i -b <POSBAT_FILE_PATH>", output);
        }

        [Fact]
        public void InstructionJson_ListsPosbatPositionRangeAndBaseStation()
        {
            string folder = ProgramRunner.NewTempFolder();
            string posbat = WriteProject(folder);

            var (exitCode, output) = ProgramRunner.Run(Uploader, folder, "-i", "-b", posbat);

            Assert.Equal(0, exitCode);
            string jsonPath = Directory.GetFiles(Path.Combine(folder, "config"), "instructions.json", SearchOption.AllDirectories).Single();
            Assert.Contains(jsonPath, output);
            var sources = JObject.Parse(File.ReadAllText(jsonPath))["sources"].Select(s => (string)s["sourcePath"]).ToArray();
            Assert.Equal(new[] { "project", "base/base1", "pos/mission_002", "pos/mission_003" }, sources);
        }

        [Fact]
        public void InstructionJson_MissingPositionFile_FailsQaqcCheck()
        {
            string folder = ProgramRunner.NewTempFolder();
            string posbat = WriteProject(folder, lastPosFile: "mission_009.pos");

            var (exitCode, _) = ProgramRunner.Run(Uploader, folder, "-i", "-b", posbat);

            Assert.NotEqual(0, exitCode);
            var result = JObject.Parse(File.ReadAllText(Directory.GetFiles(folder, "results_*.json").Single()));
            Assert.Equal("QAQC_CHECK_FAILED", (string)result["status"]);
            Assert.Contains("mission_009.pos", (string)result["message"]);
        }

        [Fact]
        public void InstructionJson_PosbatThatIsNotXml_FailsPosbatParse()
        {
            string folder = ProgramRunner.NewTempFolder();
            File.WriteAllText(Path.Combine(folder, "broken.posbat"), "<Batch><Project>");

            var (exitCode, _) = ProgramRunner.Run(Uploader, folder, "-i", "-b", Path.Combine(folder, "broken.posbat"));

            Assert.NotEqual(0, exitCode);
            var result = JObject.Parse(File.ReadAllText(Directory.GetFiles(folder, "results_*.json").Single()));
            Assert.Equal("POSBAT_PARSE_FAILED", (string)result["status"]);
        }
    }
}
