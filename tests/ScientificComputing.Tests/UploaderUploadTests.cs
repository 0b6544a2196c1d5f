using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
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
            Directory.CreateDirectory(Path.Combine(folder, "lidar"));
            File.WriteAllText(Path.Combine(folder, "lidar", "strip1.las"), "strip 1");
            File.WriteAllText(Path.Combine(folder, "lidar", "strip2.las"), "strip 2");
            string posbat = UploaderInstructionJsonTests.WriteProject(folder, processXml:
                $"<Lidar><LidarFile>{folder}/lidar/strip1.las</LidarFile><LidarFile>{folder}/lidar/strip2.las</LidarFile></Lidar>");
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
            Assert.Contains("<LidarFile>Lidar/strip1.las</LidarFile><LidarFile>Lidar/strip2.las</LidarFile>", File.ReadAllText(Path.Combine(input, "project.posbat")));
            Assert.Equal("strip 2", File.ReadAllText(Path.Combine(input, "Lidar", "strip2.las")));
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
        public void Upload_ToAServerThatCannotBeReached_FailsAtAuthenticationWithWhy()
        {
            string url = StandInServer.FreeLoopbackUrl();
            string folder = ProgramRunner.NewTempFolder();
            string posbat = UploaderInstructionJsonTests.WriteProject(folder);

            var (exitCode, _) = ProgramRunner.Run(StandInServer.CopyUploader(url), folder, "-c", "id", "-s", "secret", "-u", "meta", "-b", posbat, "-o", folder);

            Assert.NotEqual(0, exitCode);
            var result = ReadResults(folder);
            Assert.Equal("AUTHENTICATION_FAILED", (string)result["status"]);
            Assert.Contains(new Uri(url).Authority, (string)result["message"]);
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

        [Fact]
        public void UploadFromProjectParameters_WritesThePosbat_ThenStopsAtTheEntitlementCheck()
        {
            string folder = ProgramRunner.NewTempFolder();
            Directory.CreateDirectory(Path.Combine(folder, "posfiles"));
            Directory.CreateDirectory(Path.Combine(folder, "basefiles"));
            for (int i = 1; i <= 3; i++)
                File.WriteAllText(Path.Combine(folder, "posfiles", $"m_00{i}.pos"), "position " + i);
            File.WriteAllText(Path.Combine(folder, "basefiles", "b1.T02"), "base");
            string json = Path.Combine(folder, "params.json");
            File.WriteAllText(json, new JObject
            {
                ["projectName"] = "JsonProject", ["processingMode"] = "INFUSION_SINGLE_BASE", ["projectDirectory"] = folder, ["gnssMode"] = "GNSS_INERTIAL",
                ["parameters"] = new JObject
                {
                    ["basePosition"] = "SET_BASE_POSITION", ["baseStationFilesDirectory"] = Path.Combine(folder, "basefiles"),
                    ["baseStationCoordinateInfo"] = new JObject
                    {
                        ["stationId"] = "BASE1",
                        ["bsci"] = new JObject
                        {
                            ["frame"] = "ITRF2014", ["epoch"] = "2020-07-02", ["ellipsoid"] = "WGS84", ["reference"] = "APC",
                            ["posllh"] = new JObject { ["latitude"] = "N 45 30 0", ["longitude"] = "W 73 15 0", ["height"] = "100.5", ["units"] = "DMS" }
                        }
                    },
                    ["exteriorOrientation"] = new JArray(Enumerable.Range(1, 3).Select(i => new JObject { ["outputFile"] = $"eo{i}.txt", ["targetEpoch"] = "2020-07-02" })),
                    ["export"] = new JArray(Enumerable.Range(1, 3).Select(i => new JObject { ["outputFile"] = $"export{i}.txt" }))
                }
            }.ToString());

            // on a machine whose culture writes decimals with a comma
            var (exitCode, _) = ProgramRunner.RunUnderCulture("de_DE.UTF-8", _server.Uploader, folder, "-c", "id", "-s", "secret", "-u", "meta", "-j", json, "-o", folder);

            Assert.NotEqual(0, exitCode);
            Assert.Equal("ENTITLEMENT_CHECK_FAILED", (string)ReadResults(folder)["status"]);
            var project = System.Xml.Linq.XElement.Load(Path.Combine(folder, "JsonProject.posbat")).Element("Project");
            Assert.Equal(Path.Combine(folder, "posfiles", "m_001.pos"), (string)project.Element("Extract").Element("FirstPosFile"));
            Assert.Equal(Path.Combine(folder, "posfiles", "m_003.pos"), (string)project.Element("Extract").Element("LastPosFile"));
            var singleBase = project.Element("Process").Element("SingleBaseList").Element("BatchBaseStationCoordinateInfo");
            Assert.Equal(Path.Combine(folder, "basefiles", "b1.T02"), (string)singleBase.Element("DataFile"));
            Assert.Equal("2020.5", (string)singleBase.Element("Bsci").Element("Epoch"));
            var posllh = singleBase.Element("Bsci").Element("Posllh").Elements().Select(e => double.Parse(e.Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            Assert.Equal(45.5 * Math.PI / 180, posllh[0], 12);
            Assert.Equal(-73.25 * Math.PI / 180, posllh[1], 12);
            Assert.Equal(100.5, posllh[2]);
            Assert.Equal(new[] { "2020.5", "2020.5", "2020.5" }, project.Elements("ExteriorOrientation").Select(e => (string)e.Element("CustomSettings").Element("TargetEpoch")));
            Assert.Equal(new[] { "export1.txt", "export2.txt", "export3.txt" }, project.Elements("Export").Select(e => (string)e.Element("CustomSettings").Element("OutputFile")));
        }

        [Fact]
        public void ProjectParametersThatAreMissingOrHaveNoPositionFiles_FailPosbatGeneration()
        {
            string folder = ProgramRunner.NewTempFolder();
            var (exitCode, _) = ProgramRunner.Run(_server.Uploader, folder, "-c", "id", "-s", "secret", "-u", "meta", "-j", Path.Combine(folder, "missing.json"), "-o", folder);
            Assert.NotEqual(0, exitCode);
            Assert.Equal("POSBAT_GENERATION_FAILED", (string)ReadResults(folder)["status"]);

            folder = ProgramRunner.NewTempFolder();
            Directory.CreateDirectory(Path.Combine(folder, "posfiles"));
            string json = Path.Combine(folder, "params.json");
            File.WriteAllText(json, new JObject { ["projectName"] = "Empty", ["processingMode"] = "INFUSION_PPRTX", ["projectDirectory"] = folder, ["gnssMode"] = "GNSS_INERTIAL" }.ToString());
            (exitCode, _) = ProgramRunner.Run(_server.Uploader, folder, "-c", "id", "-s", "secret", "-u", "meta", "-j", json, "-o", folder);
            Assert.NotEqual(0, exitCode);
            var result = ReadResults(folder);
            Assert.Equal("POSBAT_GENERATION_FAILED", (string)result["status"]);
            Assert.Equal("No pos files are found", (string)result["message"]);
        }

        [Fact]
        public void UploadOfAnExistingProjectsZip_ReachesTheStandIn_AndTheExtractedFolderIsRemoved()
        {
            string projectFolder = ProgramRunner.NewTempFolder();
            UploaderInstructionJsonTests.WriteProject(projectFolder, processXml: "");
            string datasetFolder = ProgramRunner.NewTempFolder();
            string zip = Path.Combine(datasetFolder, "project.zip");
            ZipFile.CreateFromDirectory(projectFolder, zip);
            string token = _server.Token();
            string projectId = (string)_server.Send(HttpMethod.Post, "/api/projects", "{\"name\":\"Existing\",\"userMetaInfoId\":\"meta\"}", token)["data"]["project"]["id"];
            string folder = ProgramRunner.NewTempFolder();

            var (exitCode, output) = ProgramRunner.Run(_server.Uploader, folder, "-c", "id", "-s", "secret", "-u", "meta", "--pid", projectId, "-z", zip, "-o", folder);

            Assert.True(exitCode == 0, output);
            Assert.Equal(projectId, (string)ReadResults(folder)["data"]["projectId"]);
            string input = Path.Combine(_server.DataRoot, projectId, "input");
            Assert.True(File.Exists(Path.Combine(input, "project.posbat")));
            Assert.Equal("position data 3", File.ReadAllText(Path.Combine(input, "posFiles", "mission_003.pos")));
            Assert.False(Directory.Exists(Path.Combine(datasetFolder, projectId + " - Extracted")));
            Assert.True(File.Exists(zip));
        }

        [Fact]
        public void StatusAndDownload_OfAnUploadedProject_ReportItAndBringBackItsFiles()
        {
            string projectFolder = ProgramRunner.NewTempFolder();
            string posbat = UploaderInstructionJsonTests.WriteProject(projectFolder, processXml: "");
            ProgramRunner.Run(_server.Uploader, projectFolder, "-c", "id", "-s", "secret", "-u", "meta", "-b", posbat, "-o", projectFolder);
            string projectId = (string)ReadResults(projectFolder)["data"]["projectId"];
            string folder = ProgramRunner.NewTempFolder();

            var (exitCode, output) = ProgramRunner.Run(_server.Uploader, folder, "-c", "id", "-s", "secret", "-q", projectId, "-o", folder);

            Assert.True(exitCode == 0, output);
            var result = ReadResults(folder);
            Assert.Equal("SUCCESS", (string)result["status"]);
            Assert.Equal(projectId, (string)result["data"]["projectId"]);
            Assert.Equal("TestProject", (string)result["data"]["projectName"]);
            Assert.Equal("FINISH_UPLOAD_SUCCEEDED", (string)result["data"]["projectStatus"]);

            (exitCode, output) = ProgramRunner.Run(_server.Uploader, folder, "-c", "id", "-s", "secret", "-d", projectId);

            Assert.True(exitCode == 0, output);
            string downloaded = Path.Combine(folder, projectId);
            Assert.Equal(projectId, (string)JObject.Parse(File.ReadAllText(Path.Combine(downloaded, projectId + ".json")))["CompleteProjectDetails"]["_id"]);
            Assert.Equal(File.ReadAllBytes(Path.Combine(projectFolder, "pos", "mission_002.pos")), File.ReadAllBytes(Path.Combine(downloaded, "input", "posFiles", "mission_002.pos")));
            Assert.Equal(File.ReadAllBytes(Path.Combine(projectFolder, "pos", "mission_003.pos")), File.ReadAllBytes(Path.Combine(downloaded, "input", "posFiles", "mission_003.pos")));
            Assert.True(File.Exists(Path.Combine(downloaded, "input", "project.posbat")));
        }

        [Fact]
        public void StatusOfAProjectTheStandInDoesNotKnow_FailsTheQuery()
        {
            string folder = ProgramRunner.NewTempFolder();

            var (exitCode, _) = ProgramRunner.Run(_server.Uploader, folder, "-c", "id", "-s", "secret", "-q", "no-such-project", "-o", folder);

            Assert.NotEqual(0, exitCode);
            var result = ReadResults(folder);
            Assert.Equal("QUERY_PROJECT_STATUS_FAILED", (string)result["status"]);
            Assert.Contains("not found", (string)result["message"]);
        }

        [Fact]
        public void UploadOfARinexFile_SendsItsFirstEpochAndPosition_WhateverTheCulture()
        {
            string folder = ProgramRunner.NewTempFolder();
            Directory.CreateDirectory(Path.Combine(folder, "pos"));
            // 45 N 75 W on the ellipsoid; the header's first observation is the 1980 placeholder, the epochs a second apart
            File.WriteAllText(Path.Combine(folder, "pos", "rover.26o"), string.Join("\n",
                "     3.04           OBSERVATION DATA    M                   RINEX VERSION / TYPE",
                "  1169238.5574 -4363657.7025  4487348.4089                  APPROX POSITION XYZ",
                "  1980     1     6     0     0    0.0000000     GPS         TIME OF FIRST OBS",
                "                                                            END OF HEADER",
                "> 2026 03 04 10 20 30.5000000  0  8",
                "> 2026 03 04 10 20 31.5000000  0  8", ""));
            string posbat = Path.Combine(folder, "rinex.posbat");
            File.WriteAllText(posbat, $"<Batch><Project><Name>RinexProject</Name><Extract><FirstPosFile>{folder}/pos/rover.26o</FirstPosFile>" +
                $"<LastPosFile>{folder}/pos/rover.26o</LastPosFile></Extract></Project></Batch>");

            var (exitCode, output) = ProgramRunner.RunUnderCulture("de_DE.UTF-8", _server.Uploader, folder, "-c", "id", "-s", "secret", "-u", "meta", "-b", posbat, "-o", folder);

            Assert.True(exitCode == 0, output);
            var details = _server.Get("/api/projects/" + (string)ReadResults(folder)["data"]["projectId"]);
            Assert.Equal(new DateTimeOffset(2026, 3, 4, 10, 20, 30, TimeSpan.Zero).ToUnixTimeSeconds().ToString(), (string)details["missionTime"]);
            Assert.Equal(45.0, double.Parse((string)details["missionLocation"]["latitude"], System.Globalization.CultureInfo.InvariantCulture), 4);
            Assert.Equal(-75.0, double.Parse((string)details["missionLocation"]["longitude"], System.Globalization.CultureInfo.InvariantCulture), 4);
        }

        [Fact]
        public void UploadOfAT0XRecording_SendsWhatTviewReadsFromIt()
        {
            string folder = ProgramRunner.NewTempFolder();
            Directory.CreateDirectory(Path.Combine(folder, "pos"));
            File.WriteAllText(Path.Combine(folder, "pos", "rec_001.T04"), @"<?xml version=""1.0""?>
<brimeto-gps-recording>
  <receiver><model>APX-18</model><serial>5555</serial><imu-id>12</imu-id><dynamic-model>3</dynamic-model></receiver>
  <station><start-time>Mon 02 Mar 2026 10:20:30</start-time></station>
  <observation-data><latitude>45.5</latitude><longitude>-73.5</longitude><height>100.0</height></observation-data>
</brimeto-gps-recording>");
            string posbat = Path.Combine(folder, "t0x.posbat");
            File.WriteAllText(posbat, $"<Batch><Project><Name>T0XProject</Name><Extract><FirstPosFile>{folder}/pos/rec_001.T04</FirstPosFile>" +
                $"<LastPosFile>{folder}/pos/rec_001.T04</LastPosFile></Extract></Project></Batch>");

            var (exitCode, output) = ProgramRunner.Run(_server.Uploader, folder, "-c", "id", "-s", "secret", "-u", "meta", "-b", posbat, "-o", folder);

            Assert.True(exitCode == 0, output);
            var details = _server.Get("/api/projects/" + (string)ReadResults(folder)["data"]["projectId"]);
            Assert.Equal("APX-18_DM3", (string)details["product"]);
            Assert.Equal("5555", (string)details["serialNumber"]);
            Assert.Equal("-73.5", (string)details["missionLocation"]["longitude"]);
        }
    }
}
