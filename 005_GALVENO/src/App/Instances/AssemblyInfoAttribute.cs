/*
 * Declares a custom attribute whose constructor takes one string and discards it.
 */
using System;

namespace App.Instances
{

    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(String str)
        {
        }
    }
}
