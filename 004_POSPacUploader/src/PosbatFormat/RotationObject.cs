/*
 * Three ordered rotation steps, each holding an axis and an angle as strings, used as a rotation
 * sequence in exterior orientation settings.
 */
using System.Xml.Serialization;

namespace POSPacUploader
{
    public class RotationObject
    {
        public RotationInnerObject First;
        public RotationInnerObject Second;
        public RotationInnerObject Third;
    }

    public class RotationInnerObject
    {
        public string Axis;
        public string Angle;
    }
}
