using RLMLicenseAPI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static RLMLicenseAPI.RLMLicense;

namespace ScientificComputing.Tests
{
    /// <summary>
    /// RLMLicenseAPI through its licence-server stand-in, which refuses every licence. The licence and
    /// preference files these calls write are put back as they were after each test.
    /// </summary>
    public class RLMLicenseTests : IDisposable
    {
        private static readonly string CommonData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        private readonly Dictionary<string, byte[]> _saved = new Dictionary<string, byte[]>();
        private readonly string _folder = ProgramRunner.NewTempFolder();

        public RLMLicenseTests()
        {
            foreach (string path in new[] { GetLicenseFilePath(LicensedProducts.LP360), GetLicenseFilePath(LicensedProducts.ASP),
                Path.Combine(CommonData, "LP360", "LP360LicPrefs.xml"), Path.Combine(CommonData, "TalbeTor", "LicPrefs.xml") })
                _saved[path] = File.Exists(path) ? File.ReadAllBytes(path) : null;
            foreach (var path in _saved.Keys)
                if (File.Exists(path))
                    File.Delete(path);
        }

        public void Dispose()
        {
            foreach (var saved in _saved)
            {
                if (saved.Value == null)
                {
                    if (File.Exists(saved.Key))
                        File.Delete(saved.Key);
                }
                else
                    File.WriteAllBytes(saved.Key, saved.Value);
            }
        }

        [Fact]
        public void CheckOut_IsRefused_AndRoamingWrapsTheRefusal()
        {
            var license = new RLMLicense(LicensedProducts.LP360);

            var refusal = Assert.Throws<Exception>(() => license.CheckOutRLMLicense(LicensedProducts.LP360, "1.0"));
            Assert.Contains("No license server is available", refusal.Message);
            Assert.False(license.IsAuthenticated());
            Assert.Equal(LicensedProducts.None, license.GetAuthenticatedProduct());
            Assert.StartsWith("Failed to checkout roaming license: No license server",
                Assert.Throws<Exception>(() => license.CheckOutRLMLicenseForRoaming(LicensedProducts.LP360, 5, "1.0")).Message);
            Assert.StartsWith("Failed to check-in roaming license: No license server",
                Assert.Throws<Exception>(() => license.CheckInRLMRoamingLicense(LicensedProducts.LP360, "1.0")).Message);
            Assert.False(license.IsRoaming());
        }

        [Fact]
        public void NodeLockedCheckOut_IsRefusedWithTheRLMStatus()
        {
            SetASPLevelInUserPreferences(ASPLevels.Advanced, LicenseType.NodeLocked);
            var license = new RLMLicense(LicensedProducts.ASP);

            var refusal = Assert.Throws<Exception>(() => license.CheckOutRLMLicense(LicensedProducts.ASP, "2.0"));

            Assert.StartsWith("Failed to checkout the license for ASP.", refusal.Message);
            Assert.Contains("RLM status", refusal.Message);
            Assert.Equal(LicenseType.None, license.GetAuthenticatedLicenseType());
        }

        [Fact]
        public void Activation_KeyInfo_AndRevoke_Fail()
        {
            Assert.Equal("Activation key is empty.", Assert.Throws<ArgumentException>(() => PerformRLMActivation("", LicensedProducts.LP360, "machine", "user")).Message);
            Assert.Contains("unable to connect", Assert.Throws<Exception>(() => PerformRLMActivation("KEY-1", LicensedProducts.LP360, "machine", "user")).Message);
            Assert.Contains("unable to connect", Assert.Throws<Exception>(() => PerformRLMActivation("KEY-1", Path.Combine(_folder, "out.lic"), 1, LicensedProducts.LP360, false, false)).Message);
            Assert.False(File.Exists(Path.Combine(_folder, "out.lic")));

            string product = "", version = "", expiration = "", hostId = "";
            int dateBased = 0, type = 0, count = 0, fulfilled = 0, rehosts = 0, revoked = 0;
            Assert.StartsWith("Failed to Get activation info: No license server", Assert.Throws<Exception>(() =>
                GetActivationKeyInfo("KEY-1", ref product, ref version, ref dateBased, ref type, "", ref count, ref fulfilled, ref rehosts, ref revoked, ref expiration, ref hostId)).Message);
            Assert.StartsWith("Failed to Revoke license: No license server", Assert.Throws<Exception>(() => RevokeLicenses(LicensedProducts.LP360)).Message);
        }

        [Fact]
        public void UserPreferences_AreReadBack_AndNodeLockedRefusesRoaming()
        {
            SetASPLevelInUserPreferences(ASPLevels.Advanced, LicenseType.NodeLocked);
            var asp = new RLMLicense(LicensedProducts.ASP);
            Assert.Equal(ASPLevels.Advanced, asp.GetUserPreferenceASPLevel());
            Assert.Equal(LicenseType.NodeLocked, asp.GetUserPreferenceASPType());
            Assert.Equal(UnixFileMode.OtherRead | UnixFileMode.OtherWrite,
                File.GetUnixFileMode(Path.Combine(CommonData, "TalbeTor", "LicPrefs.xml")) & (UnixFileMode.OtherRead | UnixFileMode.OtherWrite));

            SetLP360NodeLockedUserPreferences();
            var lp360 = new RLMLicense(LicensedProducts.LP360);
            Assert.Equal(LicenseType.NodeLocked, lp360.GetUserPreferenceASPType());
            Assert.StartsWith("User preference is node locked.", Assert.Throws<Exception>(() => lp360.CheckOutRLMLicenseForRoaming(LicensedProducts.LP360, 3, "1.0")).Message);
        }

        [Fact]
        public void LicenseServerString_AndLicenseFile_AreWrittenWhereTheLicenseFilePathSays()
        {
            string licenseFile = GetLicenseFilePath(LicensedProducts.LP360);

            SetLicenseServerString(LicensedProducts.LP360, "HOST server1 0123456789ab 5053", false);
            SetLicenseServerString(LicensedProducts.LP360, Environment.NewLine + "HOST server2 0123456789ab 5053", true);

            string content = File.ReadAllText(licenseFile);
            Assert.StartsWith("HOST server1", content);
            Assert.Contains("HOST server2", content);
            Assert.Single(Regex.Matches(content, "LICENSE garnono rlm_roam"));

            string source = Path.Combine(_folder, "node.lic");
            File.WriteAllText(source, "LICENSE garnono lp360 1.0 permanent uncounted hostid=ANY");
            ActivateRLMLicenseUsingLicenseFile(LicensedProducts.LP360, source, false);
            Assert.Equal(File.ReadAllText(source), File.ReadAllText(licenseFile));
            ActivateRLMLicenseUsingLicenseFile(LicensedProducts.LP360, source, true);
            Assert.Equal(File.ReadAllText(source) + File.ReadAllText(source), File.ReadAllText(licenseFile));
            Assert.Throws<ArgumentException>(() => ActivateRLMLicenseUsingLicenseFile(LicensedProducts.LP360, Path.Combine(_folder, "none.lic"), false));
        }

        [Fact]
        public void LicenseFileFromActivationXml_RefusesAMissingFileAndAnXmlWithoutActivation()
        {
            Assert.StartsWith("Cannot find Activation XML file:", Assert.Throws<Exception>(() =>
                GenerateLicenseFileFromActXMLFile(Path.Combine(_folder, "missing.xml"), Path.Combine(_folder, "out.lic"))).Message);

            string xml = Path.Combine(_folder, "other.xml");
            File.WriteAllText(xml, "<Other><ActivationKey>KEY</ActivationKey></Other>");
            Assert.Equal("Invalid Activation XML file", Assert.Throws<Exception>(() => GenerateLicenseFileFromActXMLFile(xml, Path.Combine(_folder, "out.lic"))).Message);

            File.WriteAllText(xml, "<LP360_RLM_Activation><Hostid>abc</Hostid></LP360_RLM_Activation>");
            Assert.Equal("Cannot find Activation key in XML file", Assert.Throws<Exception>(() => GenerateLicenseFileFromActXMLFile(xml, Path.Combine(_folder, "out.lic"))).Message);
        }
    }
}
