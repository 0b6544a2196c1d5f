using System.Xml.Serialization;

namespace POSPacUploader
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class Reports
    {
        [XmlElement("ReportPlot")]
        public ReportPlot[] ReportPlot;

        public ReportINS ReportINS;

        [XmlElement("ReportKML")]
        public ReportKML[] ReportKML;

        [XmlElement("ReportGPX")]
        public ReportGPX[] ReportGPX;

        [XmlElement("ReportCSV")]
        public ReportCSV[] ReportCSV;
    }
}
