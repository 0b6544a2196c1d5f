/*
 * Builds a POSPac batch (.posbat) XML file from the project-parameters JSON and then passes
 * control to the posbat parse step. Execute reads and deserializes the JSON, stores the parameters
 * on the shared workflow interactor, and collects the sorted files of the project's "posfiles"
 * folder. It then fills the Posbat model held by the interactor: project and extract settings, the
 * GNSS mode and navigation type picked by the two private helpers, an optional single-base station
 * entry, and the exterior-orientation and export arrays. The model is serialized with
 * XmlSerializer, written as <ProjectName>.posbat in the project directory, and that path is stored
 * back on the interactor. Each early failure returns OperationFailedResultArgs with the
 * POSBAT-generation-failed status.
 */
using POSPacUploader.EventArguments;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.POSBatFileGeneration.Models;
using POSPacUploader.Utils;
using System;
using System.IO;
using Newtonsoft.Json;
using POSPacUploader.Utils.Interfaces;
using System.Xml.Serialization;
using System.Globalization;

namespace POSPacUploader.OperationControl.Operations
{
    public class POSBatGenerationOperation : BaseOperation
    {
        /// <summary>
        /// Takes the strategy and interactor references from the owning workflow, so this step
        /// reads and writes the same shared state (parameters, Posbat model, posbat path) as the
        /// other operations built from that context.
        /// </summary>
        public POSBatGenerationOperation(OperationWorkflow context)
        {
            _operationWorkflowStrategy = context._operationWorkflowStrategy;
            _operationWorkflowInteractor = context._operationWorkflowInteractor;
        }

        public override OperationResultArgs Execute()
        {
            // The factory is assigned before any early return, so _nextOperation holds the parse
            // step on every path out of this method, including the skip path.
            _nextOperation = (context) => { return new PosbatParseOperation(context); };
            // Whether to skip is looked up by this class's type name as a string.
            if (CanSkipOperation(ApplicationUtils.getTypeAsString(this))) {
                return GetOperationSkippedArgs();
            }

            // Read the json file
            string posbatGenerationJsonPath = _operationWorkflowInteractor.GetProjectParamsJsonPath();
            // Checking existence first turns a missing parameters file into a failed result with a
            // status code, instead of leaving the failure to the read call.
            if (!File.Exists(posbatGenerationJsonPath))
            {
                return new OperationFailedResultArgs
                {
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_POSBAT_GENERATION_FAILED,
                    Message = $"POSBAT Generation JSON file path is invalid",
                    ShouldUpdateStatus = true
                };
            }
            string contents = _operationWorkflowInteractor.GetFileHandler().ReadContentsFromFile(posbatGenerationJsonPath);
            // Null or empty contents fail here. Whitespace-only text passes this check and reaches
            // the deserializer.
            if (string.IsNullOrEmpty(contents))
            {
                return new OperationFailedResultArgs
                {
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_POSBAT_GENERATION_FAILED,
                    Message = $"Invalid json content",
                    ShouldUpdateStatus = true
                };
            }
            // Malformed JSON makes JsonConvert throw here, not return a failed result. The
            // parameters are stored on the interactor before any further validation, so they
            // remain set even when a later check fails.
            POSBatGenerationParams posbatGenerationParams = JsonConvert.DeserializeObject<POSBatGenerationParams>(contents);            
            _operationWorkflowInteractor.SetPOSBatGenerationParams(posbatGenerationParams);


            // The POS data files are expected in a fixed "posfiles" subfolder of the project
            // directory.
            string posFilesDirectory = Path.Combine(posbatGenerationParams.ProjectDirectory, "posfiles");
            string[] pos_files = _operationWorkflowInteractor.GetFileSystemHelper().GetFilesFromDirectory(posFilesDirectory);
            // Sorting makes index 0 and the last index the first and last names in string order,
            // which is not numeric order: "a.10" sorts before "a.9".
            Array.Sort(pos_files);
            // This check must stay before the indexing below, because an empty array would make
            // pos_files[0] throw.
            if (pos_files.Length == 0)
            {
                return new OperationFailedResultArgs
                {
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_POSBAT_GENERATION_FAILED,
                    Message = $"No pos files are found",
                    ShouldUpdateStatus = true
                };
            }

            // The Posbat model comes from the interactor and is changed in place. Any member not
            // assigned below keeps whatever value the model already holds.
            Posbat posbat = _operationWorkflowInteractor.GetPosbat();
            posbat.POSBatch.Project.Name = posbatGenerationParams.ProjectName;
            posbat.POSBatch.Project.Kernel = posbatGenerationParams.Kernel;
            posbat.POSBatch.Version = posbatGenerationParams.Version;

            // Only the first and last files of the sorted list are recorded. Files between them
            // are not listed individually.
            posbat.POSBatch.Project.Extract.FirstPosFile = pos_files[0];
            posbat.POSBatch.Project.Extract.LastPosFile = pos_files[pos_files.Length - 1];
            posbat.POSBatch.Project.Extract.StartTimeTotalSec = posbatGenerationParams.StartTimeTotalSec;
            posbat.POSBatch.Project.Extract.StopTimeTotalSec = posbatGenerationParams.StopTimeTotalSec;
            posbat.POSBatch.Project.Extract.OverrideDefaultAntenna = posbatGenerationParams.OverrideDefaultAntenna;
            posbat.POSBatch.Project.Extract.AntennaManufacturer = posbatGenerationParams.AntennaManufacturer;
            posbat.POSBatch.Project.Extract.AntennaType = posbatGenerationParams.AntennaType;

            // Mode and navigation type come from the same pair of inputs. For example,
            // GNSS_INERTIAL with single base gives "INFusion_SingleBase" and nav type "None",
            // while GNSS_ONLY with single base gives "GNSSOnly" and "POSGNSS2_SingleBase".
            posbat.POSBatch.Project.Process.GnssMode = GetGNSSModeForPOSBat(posbatGenerationParams.ProcessingMode, posbatGenerationParams.GnssMode);
            posbat.POSBatch.Project.Process.GnssNavType = GetGNSSNavTypeForPOSBat(posbatGenerationParams.ProcessingMode, posbatGenerationParams.GnssMode);
            posbat.POSBatch.Project.Process.AutoSelectDownload = posbatGenerationParams.AutoSelectDownload;
            posbat.POSBatch.Project.Process.ForceGpsOnly = posbatGenerationParams.ForceGpsOnly;
            // A new CustomSettings object replaces any earlier one on each run.
            posbat.POSBatch.Project.Process.CustomSettings = new ProcessCustomSettings
            {
                GnssReceiver = posbatGenerationParams.GnssReceiver,
                ImuContext = posbatGenerationParams.ImuContext,
                IncludeHighRate = posbatGenerationParams.IncludeHighRate
            };

            // The base station block runs only in single-base mode. Other modes leave
            // SingleBaseList as the model already has it.
            if (posbatGenerationParams.ProcessingMode.Equals(ApplicationConstants.PROCESSING_MODE_SINGLE_BASE))
            {
                // Every file in the base station directory becomes part of DataFile. An empty
                // directory fails the operation, just as an empty posfiles folder does.
                string[] base_station_data_files = _operationWorkflowInteractor.GetFileSystemHelper().GetFilesFromDirectory(posbatGenerationParams.Parameters.BaseStationFilesDirectory);
                if (base_station_data_files.Length == 0)
                {
                    return new OperationFailedResultArgs
                    {
                        StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_POSBAT_GENERATION_FAILED,
                        Message = $"No base station files are found",
                        ShouldUpdateStatus = true
                    };
                }

                // The station ID falls back to "DEFAULT" when no coordinate info is supplied.
                BatchBaseStationCoordinateInfo batchBaseStationCoordinateInfo = new BatchBaseStationCoordinateInfo
                {
                    StationID = posbatGenerationParams.Parameters.BaseStationCoordinateInfo == null ? "DEFAULT" : posbatGenerationParams.Parameters.BaseStationCoordinateInfo.StationId,
                    DataFile = base_station_data_files
                };


                // Used only for single base. Otherwise, set to "false".
                if (posbatGenerationParams.Parameters.BasePosition.Equals("RTX_BASE_POSITION"))
                {
                    // Three BasePosition values set the two flags as strings. Any other value
                    // leaves UseAvePos and UseRtxPos unassigned.
                    batchBaseStationCoordinateInfo.UseAvePos = "false";
                    batchBaseStationCoordinateInfo.UseRtxPos = "true";
                }
                else if (posbatGenerationParams.Parameters.BasePosition.Equals("AVERAGE_BASE_POSITION"))
                {
                    batchBaseStationCoordinateInfo.UseAvePos = "true";
                    batchBaseStationCoordinateInfo.UseRtxPos = "false";
                }
                else if (posbatGenerationParams.Parameters.BasePosition.Equals("SET_BASE_POSITION"))
                {
                    batchBaseStationCoordinateInfo.UseAvePos = "false";
                    batchBaseStationCoordinateInfo.UseRtxPos = "false";

                    // Only SET_BASE_POSITION builds an explicit Bsci from the supplied coordinate
                    // info, so that info must be present in this branch.
                    batchBaseStationCoordinateInfo.Bsci = new Bsci
                    {
                        Ellipsoid = posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.Ellipsoid,
                        Frame = posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.Frame
                    };
                    batchBaseStationCoordinateInfo.AntHtFromData = posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.AntHtFromData;
                    // A missing antenna height is written as "0".
                    batchBaseStationCoordinateInfo.AntHt = posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.AntHt ?? "0";
                    // Only an exact, case-sensitive "APC" marks the height as referenced to the
                    // antenna phase centre. Every other value, including null, gives "false".
                    batchBaseStationCoordinateInfo.AntHtRefToAPC = posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.Reference == "APC"? "true" : "false";

                    // The epoch must be exactly yyyy-MM-dd, and any other format throws
                    // FormatException.
                    DateTime epochDate = DateTime.ParseExact(posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.Epoch, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    double decimalYear = _operationWorkflowInteractor.GetDateConverter().FromDateTimeToDecimalYear(epochDate);
                    // The decimal year is rounded to four places and formatted with the invariant
                    // culture, so a converter result of 2020.49863 is written as "2020.4986" with
                    // a dot.
                    batchBaseStationCoordinateInfo.Bsci.Epoch = System.Math.Round(decimalYear, 4).ToString(CultureInfo.InvariantCulture);

                    ILatLongConverter converter = _operationWorkflowInteractor.GetLatLongConverter();
                    string latitude = posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.Posllh.Latitude;
                    string longitude = posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.Posllh.Longitude;
                    // Coordinates are split on single spaces. Token 0 is a hemisphere letter whose
                    // first character is passed to the converter, and the remaining tokens are
                    // numbers.
                    string[] latitude_arr = latitude.Split(' ');
                    string[] longitude_arr = longitude.Split(' ');


                    if (posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.Posllh.Units.Equals("DMS"))
                    {
                        // In DMS form, tokens 1 to 3 are degrees, minutes and seconds. For
                        // example, "N 45 30 15" becomes ConvertDMSToDegrees(45, 30, 15, 'N'), and
                        // the result is then turned into radians.
                        double converted_latitude = converter.ConvertDMSToDegrees(double.Parse(latitude_arr[1], CultureInfo.InvariantCulture), double.Parse(latitude_arr[2], CultureInfo.InvariantCulture), double.Parse(latitude_arr[3], CultureInfo.InvariantCulture), latitude_arr[0].ToCharArray()[0]);
                        double converted_longitude = converter.ConvertDMSToDegrees(double.Parse(longitude_arr[1], CultureInfo.InvariantCulture), double.Parse(longitude_arr[2], CultureInfo.InvariantCulture), double.Parse(longitude_arr[3], CultureInfo.InvariantCulture), longitude_arr[0].ToCharArray()[0]);
                        // Posllh holds latitude and longitude in radians plus the altitude, which
                        // is parsed as given without unit conversion.
                        batchBaseStationCoordinateInfo.Bsci.Posllh = new double[] {
                            converter.ConvertDegreeToRadians(converted_latitude),
                            converter.ConvertDegreeToRadians(converted_longitude),
                            double.Parse(posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.Posllh.Altitude, CultureInfo.InvariantCulture)
                        };

                    }
                    else if (posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.Posllh.Units.Equals("Decimal"))
                    {
                        // In Decimal form only token 1 is read, so "S 33.5" becomes
                        // ConvertToDecimalDegree(33.5, 'S') and then radians. A Units value other
                        // than "DMS" or "Decimal" leaves Posllh unassigned.
                        batchBaseStationCoordinateInfo.Bsci.Posllh = new double[] {
                            converter.ConvertDegreeToRadians(converter.ConvertToDecimalDegree(double.Parse(latitude_arr[1], CultureInfo.InvariantCulture), latitude_arr[0].ToCharArray()[0])),
                            converter.ConvertDegreeToRadians(converter.ConvertToDecimalDegree(double.Parse(longitude_arr[1], CultureInfo.InvariantCulture), longitude_arr[0].ToCharArray()[0])),
                            double.Parse(posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.Posllh.Altitude, CultureInfo.InvariantCulture)
                        };
                    }

                }

                // This block does not depend on BasePosition. When isBsciRequired is the string
                // "true", it runs even after SET_BASE_POSITION and replaces the Bsci built there.
                if (posbatGenerationParams.Parameters.BaseStationCoordinateInfo != null && posbatGenerationParams.Parameters.BaseStationCoordinateInfo.isBsciRequired == "true")
                {
                    // A fresh Bsci is created, so values set by the earlier branch are discarded
                    // and rebuilt by the same steps.
                    batchBaseStationCoordinateInfo.Bsci = new Bsci
                    {
                        Ellipsoid = posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.Ellipsoid,
                        Frame = posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.Frame
                    };
                    batchBaseStationCoordinateInfo.AntHtFromData = posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.AntHtFromData;
                    batchBaseStationCoordinateInfo.AntHt = posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.AntHt ?? "0";
                    batchBaseStationCoordinateInfo.AntHtRefToAPC = posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.Reference == "APC" ? "true" : "false";

                    // Same strict yyyy-MM-dd parsing and four-place decimal-year rounding as the
                    // earlier branch.
                    DateTime epochDate = DateTime.ParseExact(posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.Epoch, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    double decimalYear = _operationWorkflowInteractor.GetDateConverter().FromDateTimeToDecimalYear(epochDate);
                    batchBaseStationCoordinateInfo.Bsci.Epoch = System.Math.Round(decimalYear, 4).ToString(CultureInfo.InvariantCulture);

                    ILatLongConverter converter = _operationWorkflowInteractor.GetLatLongConverter();
                    string latitude = posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.Posllh.Latitude;
                    string longitude = posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.Posllh.Longitude;
                    // Same single-space token layout as above: hemisphere letter first, then
                    // numbers.
                    string[] latitude_arr = latitude.Split(' ');
                    string[] longitude_arr = longitude.Split(' ');


                    if (posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.Posllh.Units.Equals("DMS"))
                    {
                        // DMS conversion identical to the branch above: tokens 1 to 3, then
                        // degrees to radians.
                        double converted_latitude = converter.ConvertDMSToDegrees(double.Parse(latitude_arr[1], CultureInfo.InvariantCulture), double.Parse(latitude_arr[2], CultureInfo.InvariantCulture), double.Parse(latitude_arr[3], CultureInfo.InvariantCulture), latitude_arr[0].ToCharArray()[0]);
                        double converted_longitude = converter.ConvertDMSToDegrees(double.Parse(longitude_arr[1], CultureInfo.InvariantCulture), double.Parse(longitude_arr[2], CultureInfo.InvariantCulture), double.Parse(longitude_arr[3], CultureInfo.InvariantCulture), longitude_arr[0].ToCharArray()[0]);
                        batchBaseStationCoordinateInfo.Bsci.Posllh = new double[] {
                            converter.ConvertDegreeToRadians(converted_latitude),
                            converter.ConvertDegreeToRadians(converted_longitude),
                            double.Parse(posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.Posllh.Altitude, CultureInfo.InvariantCulture)
                        };

                    }
                    else if (posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.Posllh.Units.Equals("Decimal"))
                    {
                        // Decimal conversion identical to the branch above, reading only token 1
                        // of each coordinate.
                        batchBaseStationCoordinateInfo.Bsci.Posllh = new double[] {
                            converter.ConvertDegreeToRadians(converter.ConvertToDecimalDegree(double.Parse(latitude_arr[1], CultureInfo.InvariantCulture), latitude_arr[0].ToCharArray()[0])),
                            converter.ConvertDegreeToRadians(converter.ConvertToDecimalDegree(double.Parse(longitude_arr[1], CultureInfo.InvariantCulture), longitude_arr[0].ToCharArray()[0])),
                            double.Parse(posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.Posllh.Altitude, CultureInfo.InvariantCulture)
                        };
                    }
                    // Velneu must be three space-separated numbers, parsed with the invariant
                    // culture. For example, "0.01 0.02 -0.003" gives [0.01, 0.02, -0.003], and
                    // fewer than three tokens throws IndexOutOfRangeException.
                    string[] velneu_arr = posbatGenerationParams.Parameters.BaseStationCoordinateInfo.Bsci.Velneu.Split(' ');
                    batchBaseStationCoordinateInfo.Bsci.Velneu = new double[] {
                        double.Parse(velneu_arr[0], CultureInfo.InvariantCulture),
                        double.Parse(velneu_arr[1], CultureInfo.InvariantCulture),
                        double.Parse(velneu_arr[2], CultureInfo.InvariantCulture)
                    };
                    // Plate-model velocity and coordinate quality are set only on this path, not
                    // by the SET_BASE_POSITION branch.
                    batchBaseStationCoordinateInfo.EnablePlateModelVelocity = posbatGenerationParams.Parameters.BaseStationCoordinateInfo.EnablePlateModelVelocity;
                    batchBaseStationCoordinateInfo.CoordinateQuality = posbatGenerationParams.Parameters.BaseStationCoordinateInfo.CoordinateQuality;
                }

                // The single-base list always holds exactly one station entry.
                posbat.POSBatch.Project.Process.SingleBaseList = new BatchBaseStationCoordinateInfo[] { batchBaseStationCoordinateInfo };
            }

            // The array length follows the input count, or is 2 when Parameters or its
            // ExteriorOrientation array is null. In that null case the loop below is skipped and
            // both slots remain null.
            posbat.POSBatch.Project.ExteriorOrientation = new ExteriorOrientation[posbatGenerationParams.Parameters?.ExteriorOrientation?.Length ?? 2];
            POSPacUploader.POSBatFileGeneration.Models.ExteriorOrientation[] exteriorOrientations = posbatGenerationParams.Parameters?.ExteriorOrientation;
            if (exteriorOrientations != null)
            {
                // Slot i of the output array is filled from input element i, so the output order
                // matches the input order.
                for (int i = 0; i < exteriorOrientations.Length; ++i)
                {
                    POSPacUploader.POSBatFileGeneration.Models.ExteriorOrientation custom_inputs = exteriorOrientations[i];
                    ExteriorOrientation exteriorOrientation = new ExteriorOrientation();
                    exteriorOrientation.CustomSettings = new CustomSettings
                    {
                        PhotoIDFile = custom_inputs.PhotoIDFile,
                        PhotoIDFormat = custom_inputs.PhotoIDFormat,
                        OutputFormat = custom_inputs.OutputFormat,
                        EventNum = custom_inputs.EventNum,
                        EventTimeShift = custom_inputs.EventTimeShift,
                        OutputRateInterval = custom_inputs.OutputRateInterval,
                        LeverX = custom_inputs.LeverX,
                        LeverY = custom_inputs.LeverY,
                        LeverZ = custom_inputs.LeverZ,
                        Tx = custom_inputs.Tx,
                        Ty = custom_inputs.Ty,
                        Tz = custom_inputs.Tz,
                        CoordinateUnits = custom_inputs.CoordinateUnits,
                        AngleUnits = custom_inputs.AngleUnits,
                        LatLonUnits = custom_inputs.LatLonUnits,
                        HeightOptions = custom_inputs.HeightOptions,
                        Geoid = custom_inputs.Geoid,
                        HeightOutputWGS84 = custom_inputs.HeightOutputWGS84,
                        ScaleHeightOutput = custom_inputs.ScaleHeightOutput,
                        AveGrdHeight = custom_inputs.AveGrdHeight,
                        ShiftX = custom_inputs.ShiftX,
                        ShiftY = custom_inputs.ShiftY,
                        ShiftZ = custom_inputs.ShiftZ,
                        KappaCardinal = custom_inputs.KappaCardinal,
                        Grid = custom_inputs.Grid,
                        Zone = custom_inputs.Zone,
                        Ellipsoid = custom_inputs.Ellipsoid,
                        Datum = custom_inputs.Datum,
                        LocalTransf = custom_inputs.LocalTransf,
                        InphoProjectVersion = custom_inputs.InphoProjectVersion,
                        UseNominalInphoRmsValues = custom_inputs.UseNominalInphoRmsValues,
                        NominalInphoRmsKappa = custom_inputs.NominalInphoRmsKappa,
                        NominalInphoRmsOmega = custom_inputs.NominalInphoRmsOmega,
                        NominalInphoRmsPhi = custom_inputs.NominalInphoRmsPhi,
                        ShapefileType = custom_inputs.ShapefileType,
                        SocetSetCameraOrientation = custom_inputs.SocetSetCameraOrientation,
                        SocetSetPositionAccuracyX = custom_inputs.SocetSetPositionAccuracyX,
                        SocetSetPositionAccuracyY = custom_inputs.SocetSetPositionAccuracyY,
                        SocetSetPositionAccuracyZ = custom_inputs.SocetSetPositionAccuracyZ,
                        RealTime = custom_inputs.RealTime,
                        OutputFile = custom_inputs.OutputFile,
                        PhotoIDTimeTolerance = custom_inputs.PhotoIDTimeTolerance
                    };
                    // Only the exterior-orientation target epoch is converted to a rounded decimal
                    // year here. When it is null, TargetEpoch is left unassigned by this method.
                    string targetEpoch = custom_inputs.TargetEpoch;
                    if (targetEpoch != null)
                    {
                        DateTime epochDate = DateTime.ParseExact(targetEpoch, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                        double decimalYear = _operationWorkflowInteractor.GetDateConverter().FromDateTimeToDecimalYear(epochDate);
                        exteriorOrientation.CustomSettings.TargetEpoch = System.Math.Round(decimalYear, 4).ToString(CultureInfo.InvariantCulture);
                    }
                    // Each of the three rotation steps gets its axis and angle through ?., so a
                    // missing RotationSequence yields three entries with null axis and angle
                    // instead of throwing.
                    RotationObject rotationObject = new RotationObject();
                    rotationObject.First = new RotationInnerObject
                    {
                        Axis = custom_inputs.RotationSequence?.first.axis,
                        Angle = custom_inputs.RotationSequence?.first.angle
                    };
                    rotationObject.Second = new RotationInnerObject
                    {
                        Axis = custom_inputs.RotationSequence?.second.axis,
                        Angle = custom_inputs.RotationSequence?.second.angle
                    };
                    rotationObject.Third = new RotationInnerObject
                    {
                        Axis = custom_inputs.RotationSequence?.third.axis,
                        Angle = custom_inputs.RotationSequence?.third.angle
                    };

                    // The rotation sequence is attached only after CustomSettings has been fully
                    // built above.
                    exteriorOrientation.CustomSettings.RotationSequence = rotationObject;
                    posbat.POSBatch.Project.ExteriorOrientation[i] = exteriorOrientation;
                }
            }

            // Export uses the same sizing rule as exterior orientation: the input count, or 2 null
            // slots when no exports are given.
            posbat.POSBatch.Project.Export = new Export[posbatGenerationParams.Parameters?.Export?.Length ?? 2];            
            POSPacUploader.POSBatFileGeneration.Models.Export[] exports = posbatGenerationParams.Parameters?.Export;
            if (exports != null) {
                for (int i = 0; i < exports.Length; ++i) {
                    POSPacUploader.POSBatFileGeneration.Models.Export custom_inputs = exports[i];
                    Export export = new Export();
                    // Unlike exterior orientation, the export TargetEpoch is copied as raw text
                    // and is not converted to a decimal year.
                    export.CustomSettings = new ExportCustomSettings
                    {
                        OutputFile = custom_inputs.OutputFile,
                        OutputFormat = custom_inputs.OutputFormat,
                        EventNum = custom_inputs.EventNum,
                        HeightOptions = custom_inputs.HeightOptions,
                        RealTime = custom_inputs.RealTime,
                        Ellipsoid = custom_inputs.Ellipsoid,
                        Datum = custom_inputs.Datum,
                        TargetEpoch = custom_inputs.TargetEpoch,
                        LeverX = custom_inputs.LeverX,
                        LeverY = custom_inputs.LeverY,
                        LeverZ = custom_inputs.LeverZ,
                        Tx = custom_inputs.Tx,
                        Ty = custom_inputs.Ty,
                        Tz = custom_inputs.Tz,
                        CoordinateUnits = custom_inputs.CoordinateUnits,
                        LatLonUnits = custom_inputs.LatLonUnits,
                        Grid = custom_inputs.Grid,
                        Zone = custom_inputs.Zone,
                        HeightOutputWGS84 = custom_inputs.HeightOutputWGS84,
                        LocalTransf = custom_inputs.LocalTransf
                    };
                    // Output slot i again matches input element i.
                    posbat.POSBatch.Project.Export[i] = export;
                }
            }


            StringWriter stringWriter = null;
            string xmlText = null;
            // The serializer is built for Batch, the type of posbat.POSBatch, so only that part of
            // the model is written out.
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(Batch));
            using (stringWriter = new StringWriter()) {
                xmlSerializer.Serialize(stringWriter, posbat.POSBatch);
                xmlText = stringWriter.ToString();
                // A StringWriter reports UTF-16, so the XML declaration says utf-16. The Replace
                // rewrites it as utf-8, and it also changes any other "utf-16" text in the
                // document.
                xmlText = xmlText.Replace("utf-16", "utf-8");
            }

            // The posbat file is named after the project and placed in the project directory.
            _operationWorkflowInteractor.GetFileHandler().WriteContentsToFile(Path.Combine(posbatGenerationParams.ProjectDirectory, posbatGenerationParams.ProjectName + ".posbat"), xmlText);
            // The same path is saved on the interactor so the parse step can find the file.
            _operationWorkflowInteractor.SetPOSBatPath(Path.Combine(posbatGenerationParams.ProjectDirectory, posbatGenerationParams.ProjectName + ".posbat"));
            // The success result carries the parse-step factory as its next operation.
            return new OperationCompletedResultArgs {
                ShouldUpdateStatus = true,
                StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_POSBAT_GENERATION_SUCCEEDED,
                NextOperation = _nextOperation
            };
        }

        /// <summary>
        /// With GNSS_ONLY the mode is "GNSSOnly" whatever the processing mode. With GNSS_INERTIAL
        /// it depends on the processing mode, and any other combination returns null.
        /// </summary>
        private string GetGNSSModeForPOSBat(string processingMode, string gnssMode) {
            if (gnssMode.Equals("GNSS_ONLY")) {
                return "GNSSOnly";
            } else if (gnssMode.Equals("GNSS_INERTIAL")) {
                switch (processingMode) {
                    case ApplicationConstants.PROCESSING_MODE_SMART_BASE:
                        return "INFusion_SmartBase";
                    case ApplicationConstants.PROCESSING_MODE_SINGLE_BASE:
                        return "INFusion_SingleBase";
                    case ApplicationConstants.PROCESSING_MODE_PPRTX:
                        return "INFusion_PPRTX";
                }
            }
            return null;
        }

        /// <summary>
        /// This is the reverse of the mode mapping: with GNSS_ONLY the nav type depends on the
        /// processing mode, and with GNSS_INERTIAL it is always "None". Any other combination
        /// returns null.
        /// </summary>
        private string GetGNSSNavTypeForPOSBat(string processingMode, string gnssMode) {
            if (gnssMode.Equals("GNSS_ONLY")) {
                switch (processingMode) {
                    case ApplicationConstants.PROCESSING_MODE_SMART_BASE:
                        return "POSGNSS2_SmartBase";
                    case ApplicationConstants.PROCESSING_MODE_SINGLE_BASE:
                        return "POSGNSS2_SingleBase";
                    case ApplicationConstants.PROCESSING_MODE_PPRTX:
                        return "POSGNSS2_PPRTX";
                }
            } else if (gnssMode.Equals("GNSS_INERTIAL")) {
                return "None";
            }
            return null;
        }

    }
}
