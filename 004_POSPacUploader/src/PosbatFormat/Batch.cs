/*
 * XML body of a batch; Version and RunGnssQcOnly are left out of the serialized output while they
 * are null.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace POSPacUploader
{
    public class Batch
    {
        public Project Project;

        [DefaultValue(null)]
        public string Version;

        [DefaultValue(null)]
        public string RunGnssQcOnly;

        public CustomFiles CustomFiles;
    }
}
