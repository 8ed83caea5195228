/*
 * An attribute allowed on any target; its constructor takes a string but does not store it.
 */
namespace Singletons
{
    using System;

    [System.AttributeUsage(System.AttributeTargets.All)]
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
