/*
 * Contract for reading a position file at a path into a PositionFileParseResult.
 */
using POSPacUploader.OperationControl.Models.OperationResultObjects;


namespace POSPacUploader.OperationControl.Interfaces
{
    public interface IPositionFileParser
    {
        PositionFileParseResult ParsePositionFile(string filePath);
    }
}
