using System.Xml.Serialization;

namespace POSPacUploader
{
    public class ReportDef
    {

    }

    public class Reports
    {
        public ReportDef ReportDef;
    }
}
