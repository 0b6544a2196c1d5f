/*
 * Turns three caller-supplied strings (product model, GNSS mode and GNSS navigation type) into the
 * data type, GNSS mode, processing mode and dynamic model names used for a POSPac project. The
 * setters only store values, and each getter recomputes its answer from whatever was last set. The
 * setters must therefore run first, and only GetDataType accepts a null input.
 */
using POSPacUploader.OperationControl.Interfaces;
using System;
using System.Collections.Generic;

namespace POSPacUploader.OperationControl.OperationUtils
{
    public class ProjectFeatureMapper : IProjectFeatureMapper
    {
        private string _gnssMode;
        private string _gnssNavType;
        private string _productModel;
        // POSPac mapper entities
        private const string SINGLE_BASE = "SingleBase";
        private const string SMART_BASE = "SmartBase";
        private const string PPRTX = "PPRTX";
        private const string GNSS_ONLY = "GNSSOnly";
        private const string GNSS_PLUS_ONLY = "GNSSPlusOnly";
        private const string RTX = "RTX";
        private const string EXTRACT_ONLY = "EXTRACT_ONLY";

        public string GetDataType()
        {
            return GetDataTypeFromProductModel();
        }
        public string GetGNSSMode()
        {
            return GetGNSSModeFromModeAndNavType();
        }
        public string GetProcessingMode()
        {
            return GetProcessingModeFromModeAndNavType();
        }
        public string GetDynamicModel()
        {
            return GetDynamicModelFromProductModel();
        }
        public void SetProductModel(string productModel)
        {
            _productModel = productModel;
        }
        public void SetGNSSMode(string gnssMode)
        {
            _gnssMode = gnssMode;
        }
        public void SetGNSSNavType(string gnssNavType)
        {
            _gnssNavType = gnssNavType;
        }

        private string GetDataTypeFromProductModel()
        {
            if(_productModel == null)
            {
                return POSPacDataType.GENERIC.ToString();
            }
            // Enum names are tried in declaration order as case-sensitive substrings, so if the
            // model contains several names the earliest-declared one wins; with no match the
            // result is GENERIC.
            foreach(var currentProductType in Enum.GetNames(typeof(POSPacDataType)))
            {
                if(_productModel.Contains(currentProductType))
                {
                    return currentProductType;
                }
            }
            return POSPacDataType.GENERIC.ToString();
        }

        /// <summary>
        /// Keys are exact and case-sensitive. Both GNSS-only variants collapse to GNSS_ONLY, RTX
        /// maps to COORD and EXTRACT_ONLY to NO_PROC; any other mode string yields GNSS_INERTIAL.
        /// </summary>
        Dictionary<string, string> _gnssMapper = new Dictionary<string, string>(){
            { GNSS_ONLY, GNSSMode.GNSS_ONLY.ToString() },
            { GNSS_PLUS_ONLY, GNSSMode.GNSS_ONLY.ToString() },
            { RTX, GNSSMode.COORD.ToString() },
            { EXTRACT_ONLY, GNSSMode.NO_PROC.ToString() },
        };

        private string GetGNSSModeFromModeAndNavType()
        {
            // A null _gnssMode makes ContainsKey throw ArgumentNullException.
            if(!_gnssMapper.ContainsKey(_gnssMode))
            {
                return GNSSMode.GNSS_INERTIAL.ToString();
            }
            return _gnssMapper[_gnssMode];
        }

        private string GetProcessingModeFromModeAndNavType()
        {
            // For the two GNSS-only modes the navigation type carries the base-station choice, so
            // it is used instead of the mode; for example, mode GNSSOnly with nav type SmartBase
            // yields SMART_BASE.
            var currentNavType = _gnssMode.Equals(GNSS_ONLY) || _gnssMode.Equals(GNSS_PLUS_ONLY) ? _gnssNavType : _gnssMode;
            string processingMode = null;
            // Tokens are tested in order as substrings. PPRTX is tested before RTX because "PPRTX"
            // also contains "RTX" and would otherwise map to COMPUTE_RTX.
            if(currentNavType.Contains(SINGLE_BASE))
            {
                processingMode = ProcessingMode.SINGLE_BASE.ToString();
            }
            else if (currentNavType.Contains(SMART_BASE))
            {
                processingMode = ProcessingMode.SMART_BASE.ToString();
            }
            else if (currentNavType.Contains(PPRTX))
            {
                processingMode = ProcessingMode.PPRTX.ToString();
            }
            else if (currentNavType.Contains(RTX))
            {
                processingMode = ProcessingMode.COMPUTE_RTX.ToString();
            }
            else if (currentNavType.Contains(EXTRACT_ONLY))
            {
                processingMode = ProcessingMode.EXTRACT.ToString();
            }
            // Null when no known token appears.
            return processingMode;
        }

        private string GetDynamicModelFromProductModel()
        {
            // Needs a non-null model and matches uppercase APX only. For APX_42 the text after the
            // first underscore, 42, is returned; with more underscores only the second segment is
            // kept.
            if(_productModel.Contains("APX") && _productModel.Contains("_"))
            {
                return _productModel.Split('_')[1];
            }
            return null;
        }
    }
}
