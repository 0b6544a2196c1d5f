/*
 * XML shape of one single-base station entry in a posbatch file. Its Bsci gives the reference
 * frame, epoch, ellipsoid and position and velocity arrays.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace POSPacUploader
{
    public class BatchBaseStationCoordinateInfo
    {
        public string StationID;
        /// <summary>
        /// Each data file is its own repeated DataFile element with no wrapper, and JsonBuilder
        /// uploads each one as a base station source.
        /// </summary>
        [XmlElement("DataFile")]
        public string[] DataFile;
        public string UseAvePos;
        public string UseRtxPos;
        public Bsci Bsci;
        public string AntHt;
        public string AntHtFromData;
        public string AntHtRefToAPC;
        [DefaultValue(null)] public string CoordinateQuality;
        [DefaultValue(null)] public string EnablePlateModelVelocity;
    }

    public class Bsci
    {
        public string Frame;
        public string Epoch;
        public string Ellipsoid;
        public double[] Posllh;
        [DefaultValue(null)] public double[] Velneu;
    }
}
