/*
 * Attribute whose constructor takes one string and keeps nothing of it.
 */
namespace Singletons
{
    using System;

    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
