/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
using System;

namespace DRDModeler
{
    internal sealed class Activator
    {
        internal static readonly Activator lineSet;
    }
}
