/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
using System;
using System.Windows;

namespace DRDModeler
{
    internal sealed class Action
    {
        internal static readonly Action lineSet;
    }
}
