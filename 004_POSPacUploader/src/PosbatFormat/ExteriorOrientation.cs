using System;
using System.Xml.Serialization;

namespace POSPacUploader
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class ExteriorOrientation
    {
        [XmlAttribute("isReprocessing")]
        public bool isReprocessing { get { return true; } set { } }
    }
}
