/*
 * Declares four enumerations of named options; they hold no logic or state.
 */
namespace POSPacUploader.OperationControl.OperationUtils
{
    /// <summary>
    /// This enum and the next two number their members implicitly from zero in declaration order,
    /// so inserting or reordering a member shifts the values of those after it.
    /// </summary>
    public enum POSPacDataType
    {
        APX,
        AV,
        LV,
        MV,
        TG,
        RINEX,
        GENERIC
    }

    public enum GNSSMode
    {
        GNSS_ONLY,
        GNSS_INERTIAL,
        COORD,
        NO_PROC
    }

    public enum ProcessingMode
    {
        SINGLE_BASE,
        SMART_BASE,
        PPRTX,
        COMPUTE_RTX,
        EXTRACT
    }

    public enum T0XDynamicModel
    {
        /// <summary>
        /// Values are pinned explicitly from 0 to 11, so they stay fixed even if members are
        /// reordered.
        /// </summary>
        eCmDynModNone = 0,
        eCmDynModHuman = 1,
        eCmDynModMappingVehicle = 2,
        eCmDynModOffRoadVehicle = 3,
        eCmDynModHeavyEquipment = 4,
        eCmDynModFarmEquipment = 5,
        eCmDynModAirborneRotor = 6,
        eCmDynModAirborneFixed = 7,
        eCmDynModMarine = 8,
        eCmDynModRail = 9,
        eCmDynModHigh = 10,
        eCmDynModAutomotive = 11
    }
}
