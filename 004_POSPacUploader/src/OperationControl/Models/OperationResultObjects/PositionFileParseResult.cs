/*
 * Holds product, IMU, mission time and identifier details as strings, with the mission location
 * nested as its own latitude, longitude and altitude object.
 */
using Newtonsoft.Json;

namespace POSPacUploader.OperationControl.Models.OperationResultObjects
{
    public class PositionFileParseResult
    {
        public string ProductModel { get; set; }
        public string ProductType { get; set; }

        public string Product { get; set; }

        public string SerialNumber { get; set; }

        public string DynamicModel { get; set; }

        public string IMUType { get; set; }

        public string MissionTime { get; set; }

        public string DgaasId { get; set; }
        public ProjectMissionLocation MissionLocation { get; set; }

        /// <summary>
        /// Builds a multi-line summary of the fields. Product and DynamicModel are left out, and
        /// MissionLocation must be set because its ToString is called directly, so a null location
        /// throws.
        /// </summary>
        public override string ToString()
        {
            return string.Format("ParsedDetails :\nProductModel={0},\nProductType={1}, SerialNumber={2},\nIMUType={3},\n MissionTime={4},\nDgaasId={5},\n MissionLocation={6}]", ProductModel, ProductType,
                            SerialNumber, IMUType, MissionTime,DgaasId, MissionLocation.ToString());
        }
    }

    public class ProjectMissionLocation
    {
        public string Latitude { get; set; }

        public string Longitude { get; set; }

        public string Altitude { get; set; }

        /// <summary>
        /// All three coordinates are strings, so they are printed exactly as stored, with no
        /// numeric formatting.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Latitude={0}, Longitude={1}, Altitude={2}", Latitude, Longitude, Altitude);
        }
    }
}
