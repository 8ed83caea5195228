/*
 * Sealed class with a single internal static read-only Instance field of its own type.
 */
using System;

namespace SybeZo
{
    internal sealed class Action
    {
        internal static readonly Action Instance;
    }
}
