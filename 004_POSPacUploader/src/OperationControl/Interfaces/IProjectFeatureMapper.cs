/*
 * Takes GNSS mode, GNSS navigation type and product model through setters, then returns processing
 * mode, GNSS mode, data type and dynamic model strings matching the fields of a feature update.
 */
using POSPacUploader.OperationControl.Models.OperationResultObjects;

namespace POSPacUploader.OperationControl.Interfaces
{
    public interface IProjectFeatureMapper
    {
        string GetGNSSMode();
        string GetProcessingMode();
        string GetDataType();
        string GetDynamicModel();
        void SetGNSSMode(string gnssMode);
        void SetGNSSNavType(string gnssNavType);
        void SetProductModel(string productModel);
    }
}
