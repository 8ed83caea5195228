/*
 * An attribute that takes one string argument and keeps nothing.
 */
using System;

namespace Singletons
{
    internal class AssemblyInfoAttribute : System.Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
