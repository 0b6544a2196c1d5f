using System.ComponentModel;
using System.Xml.Serialization;

namespace POSPacUploader
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class Export
    {
        [XmlAttribute()]
        public string type { get; set; }

        [XmlAttribute("continuous_raw_data")]
        public bool continuousRawData { get; set; }

        [XmlAttribute("geom_event")]
        public bool geomEvent { get; set; }

        [XmlAttribute("geom_alignment")]
        public bool geomAlignment { get; set; }

        [XmlAttribute()]
        [DefaultValue("Degrees")]
        public string LatLonFormat { get; set; }

        [XmlAttributeAttribute()]
        [DefaultValue("UTM")]
        public string XYCoordinateFormat { get; set; }

        [XmlAttribute()]
        [DefaultValue("Degrees")]
        public string AngleFormat { get; set; }

        [XmlAttribute()]
        public uint RefSegOnly { get; set; }

        [XmlAttribute("UtcToGpstOffset")]
        [DefaultValue(-18)]
        public int UtcToGpstOffset { get; set; }
    }
}
