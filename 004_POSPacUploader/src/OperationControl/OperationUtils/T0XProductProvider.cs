using System;
namespace POSPacUploader.OperationControl.OperationUtils
{
    public class T0XProductProvider
    {
        /// <summary>
        /// Both arguments must be non-empty decimal strings within the short range. Empty input
        /// also raises ArgumentNullException, and non-numeric input raises ArgumentException.
        /// </summary>
        public static string GetProductFromDynamicModelAndIMU(string dynamicModel, string imuType)
        {
            if (string.IsNullOrEmpty(dynamicModel) || string.IsNullOrEmpty(imuType))
            {
                throw new ArgumentNullException("DynamicModel or ImuType is null");
            }

            // Values outside -32768..32767 fail to parse and are rejected below.
            var isDynamicModelParsed = short.TryParse(dynamicModel, out short dynamicModelCode);
            var isImuTypeParsed = short.TryParse(imuType, out short imuTypeCode);

            if(!isImuTypeParsed || !isDynamicModelParsed)
            {
                throw new ArgumentException("DynamicModel or ImuType value is not valid");
            }

            return GetProductType(dynamicModelCode, imuTypeCode);
        }

        static string GetProductType(int dynamicModel, int imuType)
        {
            // The cast never fails, so a code with no matching enum member reaches the default
            // branch.
            switch ((T0XDynamicModel)dynamicModel)
            {
                case T0XDynamicModel.eCmDynModNone:
                                    // No dynamic model defined
                    return "APX-UNASSIGNED";

                case T0XDynamicModel.eCmDynModHuman:
                                    // Human dynamic model
                    return "APX-LV-HUMAN";

                case T0XDynamicModel.eCmDynModMappingVehicle:
                                    // Land vehicle dynamic model for mapping vehicles
                    return "APX-LV210-MM";

                case T0XDynamicModel.eCmDynModOffRoadVehicle:
                                    // Land vehicle dynamic model for off-road vehicles
                    return "APX-LV-OFFROAD";

                case T0XDynamicModel.eCmDynModHeavyEquipment:
                                    // Land vehicle dynamic model for heavy equipment
                    return "APX-LV-CIVIL";

                case T0XDynamicModel.eCmDynModFarmEquipment:
                                    // Land vehicle dynamic model for farm equipment
                    return "APX-LV-FARM";

                case T0XDynamicModel.eCmDynModAirborneRotor:
                                    // Rotary winged airborne dynamic model
                    if (imuType == 42)
                    {
                        return "APX-AV310-ROTOR";
                    }
                    return "APX-AV210-ROTOR";

                case T0XDynamicModel.eCmDynModAirborneFixed:
                                    // Fixed winged airborne dynamic model
                    if (imuType == 42)
                    {
                        return "APX-AV310-FW";
                    }
                    return "APX-AV210-FW";

                case T0XDynamicModel.eCmDynModMarine:
                                    // Marine dynamic model
                    return "APX-MV";

                case T0XDynamicModel.eCmDynModRail:
                                    // Train dynamic model
                    return "APX-TG";

                case T0XDynamicModel.eCmDynModHigh:
                                    // Land vehicle dynamic model for 3+ sigma acceleration magnitudes (low rate tuning)
                    return "APX-HIGHDYN";

                case T0XDynamicModel.eCmDynModAutomotive:
                                    // Land vehicle dynamic model for automotive vehicles
                    return "APX-LV-AUTO";

                // Unknown dynamic model codes get the same product as the mapping vehicle model.
                default:
                    return "APX-LV210-MM";
            }
        }
    }
}
