/*
 * Declares an attribute whose constructor takes a string but keeps nothing.
 */
using System;

namespace Licensing{
    internal class AssemblyInfoAttribute:Attribute{public AssemblyInfoAttribute(string str){}}
}
