/*
 * Holds shared parameter key strings and the bit constants for a packed beam id.
 */
namespace ConModeler.ConnectionPlugIn
{
    public static class SpecialConnectionParams
    {
        public const string IsActiveParamId = "IsActive";
        public const string Beam = "Beam";
        public const string BeamCss = "BeamCss";
        public const string Material = "MaterialSteel";

        /// <summary>
        /// Eleven bits from bit 10: id 5 times BeamIdMultiplier is 5120, and 5120 masked and
        /// divided by it gives 5 again.
        /// </summary>
        public const int BeamIdMask = 0x7ff << 10;
        public const int BeamIdMultiplier = 1 << 10;
    }
}
