using POSPacUploader.EventArguments;
using POSPacUploader.OperationControl.Models;
using POSPacUploader.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace POSPacUploader.OperationControl.Operations
{
    /// <summary>
    /// Reads the .posbat file into the posbat model and hands on the data file paths it names.
    /// </summary>
    public class PosbatParseOperation : BaseOperation
    {
        public PosbatParseOperation(OperationWorkflow context)
        {
            _operationWorkflowStrategy = context._operationWorkflowStrategy;
            _operationWorkflowInteractor = context._operationWorkflowInteractor;
        }

        public override OperationResultArgs Execute()
        {
            _nextOperation = (context) => { return new QAQCOperation(context); };

            if (CanSkipOperation(ApplicationUtils.getTypeAsString(this)))
                return GetOperationSkippedArgs();

            Log.Instance.Debug("Starting PosbatParseOperation");
            Log.Instance.Info("Parsing POSBAT file...");
            try
            {
                Batch batch;
                using (var reader = new StreamReader(_operationWorkflowInteractor.GetPOSBatPath()))
                {
                    batch = (Batch)new XmlSerializer(typeof(Batch)).Deserialize(reader);
                }
                if (batch.Project == null)
                    throw new InvalidDataException("POSBAT file has no Project");

                _operationWorkflowInteractor.SetPosbatProject(new Posbat { POSBatch = batch });
                Project project = batch.Project;

                var baseFiles = new List<string>();
                foreach (var singleBase in project.Process?.SingleBaseList ?? new BatchBaseStationCoordinateInfo[0])
                    baseFiles.AddRange(singleBase.DataFile ?? new string[0]);
                baseFiles.AddRange((project.ComputeRTXCoordinates?.BaseStation ?? new RtxBaseStation[0]).Where(b => b.DataFile != null).Select(b => b.DataFile));
                _operationWorkflowInteractor.SetBaseFilesPath(baseFiles.ToArray());

                _operationWorkflowInteractor.SetPhotoIdFilesPath((project.ExteriorOrientation ?? new ExteriorOrientation[0])
                    .Where(e => e?.CustomSettings?.PhotoIDFile != null).Select(e => e.CustomSettings.PhotoIDFile).Distinct().ToArray());
                _operationWorkflowInteractor.SetLidarFilesPath((project.Lidar ?? new Lidar[0]).SelectMany(l => l.LidarFile ?? new string[0]).ToArray());

                CustomFiles custom = batch.CustomFiles;
                _operationWorkflowInteractor.SetCustomFilesPath(custom == null ? new string[0] : new[] {
                    custom.UserMappingFrameIniFile, custom.UserGeoidDatFile, custom.UserFormatProfileXsdFile, custom.UserQCReportTemplateXmlFile,
                    custom.UserBaseDatabaseXmlFile, custom.UserBaseServiceXmlFile, custom.UserPublishTemplateXmlFile }
                    .Where(files => files != null).SelectMany(files => files).ToArray());

                string gnssMode = _operationWorkflowInteractor.IsRTXMode() ? ApplicationConstants.PROCESSING_MODE_RTX
                    : _operationWorkflowInteractor.IsExtractOnly() ? ApplicationConstants.PROCESSING_MODE_EXTRACT_ONLY : project.Process.GnssMode;
                _operationWorkflowInteractor.GetProjectFeatureMapper().SetGNSSMode(gnssMode);
                _operationWorkflowInteractor.GetProjectFeatureMapper().SetGNSSNavType(project.Process?.GnssNavType);

                return new OperationCompletedResultArgs()
                {
                    ShouldUpdateStatus = true,
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_POSBAT_PARSE_SUCCEEDED,
                    NextOperation = _nextOperation
                };
            }
            catch (Exception e)
            {
                Log.Instance.Error("Caught exception in PosbatParseOperation \n " + e);
                return new OperationFailedResultArgs()
                {
                    StatusCode = OperationStatusCode.OPERATION_STATUS_CODE_POSBAT_PARSE_FAILED,
                    Message = "POSBAT file could not be parsed: " + (e.InnerException ?? e).Message,
                    ShouldUpdateStatus = true
                };
            }
        }
    }
}
