/*
 * Defines a two-valued on/off state stored as an unsigned integer, with Off as zero and On as one.
 */
namespace App.Actions
{
    internal enum ToggleState : uint
    {
        Off = 0u,
        On = 1u,
    }
}
