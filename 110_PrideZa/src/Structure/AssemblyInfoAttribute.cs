/*
 * Defines an attribute whose constructor takes a string and ignores it.
 */
using System;

namespace PrideZa.Structure
{
    class AssemblyInfoAttribute:Attribute
    {
        public AssemblyInfoAttribute(string str)
        {

        }
    }
}
