using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace POSPacUploader
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class Process
    {
        public string Vehicle;
        
        [DefaultValue(0)]
        public decimal Antenna1LeverArmX;

        [DefaultValue(0)]
        public decimal Antenna1LeverArmY;

        [DefaultValue(0)]
        public decimal Antenna1LeverArmZ;

        [DefaultValue(0)]
        public decimal Antenna2LeverArmX;

        [DefaultValue(0)]
        public decimal Antenna2LeverArmY;

        [DefaultValue(0)]
        public decimal Antenna2LeverArmZ;

        [DefaultValue(0)]
        public decimal ApproxInsTaiOffset;

        public string UsePrimaryGnss;
        
        [DefaultValue(0)]
        public decimal UseFastPos3;

        [DefaultValue(0)]
        [XmlElement("BaseStation")]
        public BaseStation[] BaseStation;

        public PositionInput PositionInput;

        public string RtxOrbId;
    }
}
