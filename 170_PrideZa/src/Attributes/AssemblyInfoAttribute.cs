/*
 * Declares a class-only attribute whose string argument is accepted and then discarded.
 */
using System;

namespace Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        { }
    }
}
