/*
 * Exposes one shared OptionsInfo instance through a static field.
 */
namespace ValroTra
{

    internal sealed class OptionsInfo
    {
        /// <summary>
        /// Readonly, so this reference stays fixed after type initialization.
        /// </summary>
        protected internal static readonly OptionsInfo activeContainer = new OptionsInfo();
    }

}
