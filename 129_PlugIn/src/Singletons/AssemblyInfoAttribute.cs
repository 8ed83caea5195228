/*
 * Declares an attribute that takes one string and then discards it.
 */
using System;

namespace Singletons
{
    class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(String str) { }
    }

}
