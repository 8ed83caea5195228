using System;
using System.Runtime.InteropServices;

namespace SAP2000v18
{
    #region Enumerations

    /// <summary>
    /// suitcase type material ID for SAP2000 tendon properties.
    /// </summary>
    [Guid("ba9900e5-26d7-41d9-bf7c-129c6f8acf65")]
    public enum eMatTypeTendon
    {
        [DispId(1)]
        ASTM_A416Gr250 = 1,
        [DispId(2)]
        ASTM_A416Gr270 = 2
    }

    /// <summary>
    /// The type of object returned by the SAP2000 SelectObject object.
    /// </summary>
    [Guid("02d7c2c2-d63d-4f82-a421-982cb97adfd1")]
    public enum eObjType
    {
        [DispId(1)]
        Point = 1,
        [DispId(2)]
        Frame = 2,
        [DispId(3)]
        Area = 3,
        /// <summary>
        /// The value is 6 but the dispatch id is 4. No member has value 4 or 5, so code that casts
        /// an integer to this type cannot assume the values run without gaps.
        /// </summary>
        [DispId(4)]
        Solid = 6
    }

    /// <summary>
    /// Temperature units for use with suitcase material ID for SAP2000 tendon properties.
    /// </summary>
    [Guid("b5af3e07-8f37-4ac5-b3a5-46b650b89f31")]
    public enum eTemperature
    {
        /// <summary>
        /// Values start at 0 while dispatch ids start at 1, so each dispatch id is one more than
        /// its value. Compare members by value.
        /// </summary>
        [DispId(1)]
        NotApplicable = 0,
        [DispId(2)]
        F = 1,
        [DispId(3)]
        C = 2
    }

    /// <summary>
    /// suitcase length units for SAP2000 model. There are 16 unit suitcases in SAP2000.
    /// </summary>
    [Guid("8405f8b2-d12f-43bc-826b-1c830e3316bf")]
    public enum eUnits
    {
        /// <summary>
        /// Each name gives force, length and temperature units in that order. Value and dispatch id
        /// match, from 1 to 16.
        /// </summary>
        [DispId(1)]
        lb_in_F = 1,
        [DispId(2)]
        lb_ft_F = 2,
        [DispId(3)]
        kip_in_F = 3,
        [DispId(4)]
        kip_ft_F = 4,
        [DispId(5)]
        kN_mm_C = 5,
        [DispId(6)]
        kN_m_C = 6,
        [DispId(7)]
        kgf_mm_C = 7,
        [DispId(8)]
        kgf_m_C = 8,
        [DispId(9)]
        N_mm_C = 9,
        [DispId(10)]
        N_m_C = 10,
        [DispId(11)]
        Ton_mm_C = 11,
        [DispId(12)]
        Ton_m_C = 12,
        [DispId(13)]
        kN_cm_C = 13,
        [DispId(14)]
        kgf_cm_C = 14,
        [DispId(15)]
        N_cm_C = 15,
        [DispId(16)]
        Ton_cm_C = 16
    }

    /// <summary>
    /// The layer types for rebar layers in pier design of a wall section in SAP2000.
    /// </summary>
    [Guid("7815ed86-d33e-4244-a245-82f78a97fc5a")]
    public enum eWallPierRebarLayerType
    {
        [DispId(1)]
        Vertical_Distributed_MiddleZone_Eachface = 1,
        [DispId(2)]
        Horizontal_Distributed_MiddleZone_Eachface = 2,
        [DispId(3)]
        Vertical_Distributed_EndZoneI_Total = 3,
        [DispId(4)]
        Vertical_Distributed_EndZoneJ_Total = 4,
        [DispId(5)]
        Confinement_EndZoneI = 5,
        [DispId(6)]
        Confinement_EndZoneJ = 6,
        [DispId(7)]
        Diagonal_Each = 7
    }

    /// <summary>
    /// The layer types for rebar layers in spandrel design of a wall section in SAP2000.
    /// </summary>
    [Guid("883ca7a1-54ef-4094-8666-b0543a33c8d7")]
    public enum eWallSpandrelRebarLayerType
    {
        [DispId(1)]
        Horizontal_Top_Total = 1,
        [DispId(2)]
        Horizontal_Bottom_Total = 2,
        [DispId(3)]
        Horizontal_Distributed_Eachface = 3,
        [DispId(4)]
        Vertical_Ties_Distributed = 4,
        /// <summary>
        /// Diagonal_Each is 5 here but 7 in the pier list, so values cannot be shared between the
        /// two types.
        /// </summary>
        [DispId(5)]
        Diagonal_Each = 5
    }

    #endregion Enumerations
}
