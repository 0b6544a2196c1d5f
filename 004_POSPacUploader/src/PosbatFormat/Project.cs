/*
 * Holds one project's settings for XmlSerializer. The arrays marked XmlElement serialize as
 * repeated sibling elements with no wrapper element, and members whose DefaultValue is null are
 * omitted while unset.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace POSPacUploader
{
    public class Project
    {
        public string Name;

        [DefaultValue(null)]
        public string Kernel;

        [DefaultValue(null)]
        public Extract Extract;

        [DefaultValue(null)]
        public Process Process;

        [XmlElement("ExteriorOrientation")]
        public ExteriorOrientation[] ExteriorOrientation;
        
        public string TemplateFile;

        [XmlElement("Export")]
        public Export[] Export;

        public Reports Reports;

        [XmlElement("ComputeRTXCoordinates")]
        [DefaultValue(null)]
        public ComputeRTXCoordinates ComputeRTXCoordinates;

        [XmlElement("Lidar")]
        public Lidar[] Lidar;
    }
}
