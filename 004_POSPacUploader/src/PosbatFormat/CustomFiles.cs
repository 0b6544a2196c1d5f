/*
 * XML list of user-supplied support files for a posbatch. Each member is a list of paths written
 * as repeated elements named after the member, with no wrapper.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace POSPacUploader
{
    public class CustomFiles
    {
        /// <summary>
        /// DefaultValue(null) tells XmlSerializer to skip a member whose value is null, so an unset
        /// list adds no elements.
        /// </summary>
        [DefaultValue(null)]
        [XmlElement("UserMappingFrameIniFile")]
        public string[] UserMappingFrameIniFile;

        [DefaultValue(null)]
        [XmlElement("UserGeoidDatFile")]
        public string[] UserGeoidDatFile;

        [DefaultValue(null)]
        [XmlElement("UserFormatProfileXsdFile")]
        public string[] UserFormatProfileXsdFile;

        [DefaultValue(null)]
        [XmlElement("UserQCReportTemplateXmlFile")]
        public string[] UserQCReportTemplateXmlFile;

        [DefaultValue(null)]
        [XmlElement("UserBaseDatabaseXmlFile")]
        public string[] UserBaseDatabaseXmlFile;

        [DefaultValue(null)]
        [XmlElement("UserBaseServiceXmlFile")]
        public string[] UserBaseServiceXmlFile;

        [DefaultValue(null)]
        [XmlElement("UserPublishTemplateXmlFile")]
        public string[] UserPublishTemplateXmlFile;
    }
}
