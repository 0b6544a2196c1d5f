using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace ScientificComputing.Tests
{
    public class UploaderUploadTests : IClassFixture<StandInServer>
    {
        private readonly StandInServer _server;

        public UploaderUploadTests(StandInServer server)
        {
            _server = server;
        }

        /// <summary>Writes a POS file holding group 1 (position), group 99 (system identification) and message 56 (time).</summary>
        internal static void WritePosFile(string path)
        {
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                var group1 = new byte[101];
                BitConverter.GetBytes(45.25).CopyTo(group1, 0);
                BitConverter.GetBytes(-75.5).CopyTo(group1, 8);
                BitConverter.GetBytes(120.0).CopyTo(group1, 16);
                WriteItem(writer, "$GRP", 1, 26, group1, 1);

                var group99 = new byte[380];
                Encoding.ASCII.GetBytes("APX-15_UAV,v2.1,S/N4711,b,c,d,e,IMU31,f").CopyTo(group99, 0);
                WriteItem(writer, "$GRP", 99, 26, group99, 2);

                var message56 = new byte[] { 10, 20, 30, 3, 4, 0, 0, 0 };
                BitConverter.GetBytes((ushort)2026).CopyTo(message56, 5);
                WriteItem(writer, "$MSG", 56, 2, message56, 2);
            }
        }

        private static void WriteItem(BinaryWriter writer, string start, ushort id, int headerLength, byte[] data, int padLength)
        {
            writer.Write(Encoding.ASCII.GetBytes(start));
            writer.Write(id);
            writer.Write((ushort)(headerLength + data.Length + padLength + 4));
            writer.Write(new byte[headerLength]);
            writer.Write(data);
            writer.Write(new byte[padLength + 2]);
            writer.Write(Encoding.ASCII.GetBytes("$#"));
        }

        internal static JObject ReadResults(string folder) =>
            JObject.Parse(File.ReadAllText(Directory.GetFiles(folder, "results_*.json").Single()));

        [Fact]
        public void ExtractOnlyUpload_Succeeds_AndTheStandInHoldsThePosbatAndPositionFiles()
        {
            string folder = ProgramRunner.NewTempFolder();
            string posbat = UploaderInstructionJsonTests.WriteProject(folder, processXml: "");
            // over the 5 MB multipart size: goes up in parts that the stand-in assembles
            var large = new byte[6 * 1024 * 1024 + 123];
            new Random(1).NextBytes(large);
            File.WriteAllBytes(Path.Combine(folder, "pos", "mission_003.pos"), large);

            var (exitCode, output) = ProgramRunner.Run(_server.Uploader, folder, "-c", "id", "-s", "secret", "-u", "meta", "-b", posbat, "-m", "5", "-o", folder);

            Assert.True(exitCode == 0, output);
            var result = ReadResults(folder);
            Assert.Equal("SUCCESS", (string)result["status"]);
            string projectId = (string)result["data"]["projectId"];
            string input = Path.Combine(_server.DataRoot, projectId, "input");
            Assert.Contains("<FirstPosFile>posFiles/mission_002.pos</FirstPosFile>", File.ReadAllText(Path.Combine(input, "project.posbat")));
            Assert.Equal("position data 2", File.ReadAllText(Path.Combine(input, "posFiles", "mission_002.pos")));
            Assert.Equal(large, File.ReadAllBytes(Path.Combine(input, "posFiles", "mission_003.pos")));
            Assert.Equal("FINISH_UPLOAD_SUCCEEDED", (string)_server.Get("/api/projects/status/" + projectId)["data"]["projectStatus"]);
        }

        [Fact]
        public void ProcessingUpload_StopsAtTheEntitlementCheck_AndSendsWhatThePosFileTells()
        {
            string folder = ProgramRunner.NewTempFolder();
            string posbat = UploaderInstructionJsonTests.WriteProject(folder);
            WritePosFile(Path.Combine(folder, "pos", "mission_002.pos"));
            var projectsBefore = Directory.GetDirectories(_server.DataRoot);

            var (exitCode, _) = ProgramRunner.Run(_server.Uploader, folder, "-c", "id", "-s", "secret", "-u", "meta", "-b", posbat, "-o", folder);

            Assert.NotEqual(0, exitCode);
            Assert.Equal("ENTITLEMENT_CHECK_FAILED", (string)ReadResults(folder)["status"]);
            string projectId = Path.GetFileName(Directory.GetDirectories(_server.DataRoot).Except(projectsBefore).Single());
            var details = _server.Get("/api/projects/" + projectId);
            Assert.Equal("ENTITLEMENT_CHECK_FAILED", (string)details["status"]);
            Assert.Equal("APX-15_UAV", (string)details["product"]);
            Assert.Equal("4711", (string)details["serialNumber"]);
            Assert.Equal("31", (string)details["imuType"]);
            Assert.Equal("45.25", (string)details["missionLocation"]["latitude"]);
            Assert.Equal(new DateTimeOffset(2026, 3, 4, 10, 20, 30, TimeSpan.Zero).ToUnixTimeSeconds().ToString(), (string)details["missionTime"]);
            Assert.Equal("SINGLE_BASE", (string)details["processingMode"]);
        }

        [Fact]
        public void Upload_WithATokenTheStandInDidNotIssue_FailsAtCreateProject()
        {
            string folder = ProgramRunner.NewTempFolder();
            string posbat = UploaderInstructionJsonTests.WriteProject(folder);

            var (exitCode, _) = ProgramRunner.Run(_server.Uploader, folder, "-t", "not-issued", "-u", "meta", "-b", posbat, "-o", folder);

            Assert.NotEqual(0, exitCode);
            var result = ReadResults(folder);
            Assert.Equal("CREATE_PROJECT_FAILED", (string)result["status"]);
            Assert.Contains("Unauthorized", (string)result["message"]);
        }
    }
}
