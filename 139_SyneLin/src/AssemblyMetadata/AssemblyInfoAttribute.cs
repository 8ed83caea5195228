/*
 * Declares an internal attribute whose constructor accepts a string and keeps nothing.
 */
namespace AssemblyMetadata
{
  using System;
   internal class AssemblyInfoAttribute : System.Attribute{ public AssemblyInfoAttribute(string str){} }
}
