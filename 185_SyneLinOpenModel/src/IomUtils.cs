using System;

namespace SyneLin.OpenModel
{
	/// <summary>
	/// Questions about the open model's types.
	/// </summary>
	public static class IomUtils
	{
		/// <summary>
		/// True where the type (or a base type) names the structural model class it is converted to.
		/// </summary>
		public static bool IsOpenModelClassAttributeDefined(Type type)
		{
			if (type == null)
			{
				return false;
			}

			return type.GetCustomAttributes(typeof(OpenModelClassAttribute), true).Length > 0;
		}
	}
}
