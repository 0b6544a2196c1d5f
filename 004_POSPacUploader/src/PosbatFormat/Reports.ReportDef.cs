/*
 * ReportDef has no members, so when it is set it serializes as an empty element.
 */
using System.Xml.Serialization;

namespace POSPacUploader
{
    public class ReportDef
    {

    }

    public partial class Reports
    {
        public ReportDef ReportDef;
    }
}
