/*
 * Declares a sealed class exposing one internal static readonly field of its own type.
 */
using System.ComponentModel.Design;
using System.Resources;

namespace App.Singletons
{
    internal sealed class InstanceHolder01
    {
        internal static readonly InstanceHolder01 Instance;
    }
}
