/*
 * Adds repeated BaseStation elements to ComputeRTXCoordinates; JsonBuilder uploads each entry's
 * DataFile as a base station source.
 */
using System.Xml.Serialization;

namespace POSPacUploader
{
    public partial class ComputeRTXCoordinates
    {
        [XmlElement("BaseStation")]
        public RtxBaseStation[] BaseStation;
    }

    public class RtxBaseStation
    {
        public string StationId;
        public string DataFile;
    }
}
