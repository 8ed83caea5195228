using System;

namespace SyneLin.Connections.Data
{
	/// <summary>
	/// Names the interfaces (by full name) through which the commands read a data class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class ConParamInterfacesAttribute : Attribute
	{
		public ConParamInterfacesAttribute(string interfaceName)
		{
			InterfaceName = interfaceName;
		}

		public string InterfaceName { get; }
	}
}
