/*
 * Each member's number is the roof code itself, spaced by ten from 1000, so an integer code
 * converts by a plain cast; a number with no member, such as 1005, still casts without error but
 * matches no name and has no Description.
 */
namespace AntFarmUD.Types.GML
{
    using System.ComponentModel;

    /// <summary>
    /// The CityGML roof type codes; a building shows the code's description.
    /// </summary>
    internal enum bldg_RoofType
    {
        /// <summary>
        /// Null is the enum's default, the value an unset field holds, and carries no Description.
        /// </summary>
        Null = 0,
        [Description("flat roof")]
        FlatRoof = 1000,
        [Description("monopitch roof")]
        MonopitchRoof = 1010,
        [Description("dual pent roof")]
        DualPentRoof = 1020,
        [Description("gabled roof")]
        GabledRoof = 1030,
        [Description("hipped roof")]
        HippedRoof = 1040,
        [Description("half-hipped roof")]
        HalfHippedRoof = 1050,
        [Description("mansard roof")]
        MansardRoof = 1060,
        [Description("pavilion roof")]
        PavilionRoof = 1070,
        [Description("cone roof")]
        ConeRoof = 1080,
        [Description("copula roof")]
        CopulaRoof = 1090,
        [Description("shed roof")]
        ShedRoof = 1100,
        [Description("arch roof")]
        ArchRoof = 1110,
        [Description("pyramidal broach roof")]
        PyramidalBroachRoof = 1120,
        [Description("combination of roof forms")]
        CombinationOfRoofForms = 1130
    }
}
