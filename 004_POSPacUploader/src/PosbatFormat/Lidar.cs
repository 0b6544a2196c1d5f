using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace POSPacUploader
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class Lidar
    {

        public double boresightPitch;

        public double boresightRoll;

        public double boresightYaw;

        public double leverArmX;

        public double leverArmY;

        public double leverArmZ;

        [XmlElement("DMI")]
        [DefaultValue(null)]
        public DMI[] DMI;
    }
}
