/*
 * Runs the bundled tview executable on a position file, captures its standard output, and turns
 * the XML in that output into a PositionFileParseResult. The result is null when the tool exits
 * nonzero or prints nothing. Otherwise the XML is read for the receiver model, serial number,
 * identifiers, start time and observed position. The product is derived from the dynamic model and
 * IMU values through T0XProductProvider.
 */
using POSPacUploader.OperationControl.Interfaces;
using POSPacUploader.OperationControl.Models.OperationResultObjects;
using POSPacUploader.OperationControl.OperationUtils;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace POSPacUploader.OperationControl.TDUtils
{
    public class T0XFileParser : IPositionFileParser
    {
        public PositionFileParseResult ParsePositionFile(string t0XFilePath)
        {
            string applicationPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string tViewExePath = Path.Combine(applicationPath, "Executables/tview/tview.exe");
            // Wrapping the path in quotes keeps a path containing spaces as a single argument to
            // tview.
            t0XFilePath = "\"" + t0XFilePath + "\"";

            using System.Diagnostics.Process commandExecuteProcess = new System.Diagnostics.Process();
            commandExecuteProcess.StartInfo = new ProcessStartInfo
            {
                FileName = tViewExePath,
                WindowStyle = ProcessWindowStyle.Hidden,
                Arguments = t0XFilePath,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };
            Log.Instance.Debug("Starting TView parser for " + t0XFilePath);
            commandExecuteProcess.Start();
            // Output is read to the end before WaitForExit, since waiting first could block once
            // tview fills the redirected output pipe.
            string commandOutput = commandExecuteProcess.StandardOutput.ReadToEnd();
            commandExecuteProcess.WaitForExit();
            if (commandExecuteProcess.ExitCode != 0 || string.IsNullOrEmpty(commandOutput))
            {
                Log.Instance.Error("Tview parsing failed");
                return null;
            }
            else
            {
                Log.Instance.Debug("TView parsing succeeded");
                return this.GetProjectDataFromT0XOutput(commandOutput);
            }
        }


        private PositionFileParseResult GetProjectDataFromT0XOutput(String tviewOutputXML)
        {
            // Anything printed before the XML start marker is cut off so that LoadXml receives
            // only the document.
            tviewOutputXML = tviewOutputXML.Substring(tviewOutputXML.IndexOf(ApplicationConstants.XML_DOCUMENT_STARTING));
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external entities and DTDs referenced in the output are not
            // fetched.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(tviewOutputXML);
            XmlNode rootNode = xmlDoc.SelectSingleNode("brimeto-gps-recording");
            XmlNode receiverNode = rootNode.SelectSingleNode("receiver");

            PositionFileParseResult parsedData = new PositionFileParseResult();
            parsedData.ProductModel = receiverNode["model"].InnerText;
            // The check is case-insensitive: a model such as "apx20" is classed as UAV and, when a
            // dynamic model is present, becomes e.g. "apx20_DM3"; every other model is "Generic".
            if (parsedData.ProductModel.ToLower().Contains("apx"))
            {
                if (receiverNode["dynamic-model"] != null)
                {
                    parsedData.ProductModel = parsedData.ProductModel + "_DM" + receiverNode["dynamic-model"].InnerText;
                }
                parsedData.ProductType = "UAV";
            }
            else
            {
                parsedData.ProductType = "Generic";
            }

            parsedData.SerialNumber = receiverNode["serial"].InnerText;
            // check for DGAAS ID and IMU type
            parsedData.DgaasId = receiverNode["dgaas-id"] == null ? null : receiverNode["dgaas-id"].InnerText;
            // A missing imu-id or dynamic-model element defaults to "0", while a missing dgaas-id
            // stays null.
            parsedData.IMUType = receiverNode["imu-id"] == null ? "0" : receiverNode["imu-id"].InnerText;
            parsedData.DynamicModel = receiverNode["dynamic-model"] == null ? "0" : receiverNode["dynamic-model"].InnerText;

            // get product, which may map to IMU Type/dynamic model
            parsedData.Product = T0XProductProvider.GetProductFromDynamicModelAndIMU(parsedData.DynamicModel, parsedData.IMUType);

            String timeString = rootNode.SelectSingleNode("station")["start-time"].InnerText;
            // The start time must match the day-name, day, month-abbreviation, year and
            // 24-hour-time pattern exactly in invariant culture; any other form throws
            // FormatException.
            DateTime datetime = DateTime.ParseExact(timeString, "ddd dd MMM yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            // The time is converted to seconds since the Unix epoch with no zone adjustment; e.g.
            // a time exactly one day after the epoch gives "86400".
            parsedData.MissionTime = datetime.Subtract(new DateTime(1970, 1, 1)).TotalSeconds.ToString();

            XmlNode observationDataNode = rootNode.SelectSingleNode("observation-data");
            parsedData.MissionLocation = new ProjectMissionLocation();
            parsedData.MissionLocation.Latitude = observationDataNode["latitude"].InnerText;
            parsedData.MissionLocation.Longitude = observationDataNode["longitude"].InnerText;
            parsedData.MissionLocation.Altitude = observationDataNode["height"].InnerText;
            Log.Instance.DebugFormat("Parsed project data : {0}", parsedData.ToString());
            return parsedData;
        }
    }
}
