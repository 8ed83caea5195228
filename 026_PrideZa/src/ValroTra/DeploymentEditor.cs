using System.Text;

namespace ValroTra
{
	/// <summary>A holder of the project service: Appends a text to the report.</summary>
	internal static class DeploymentEditor
	{
		public static StringBuilder ToggleVector(StringBuilder builder, string value)
		{
			return builder.Append(value);
		}
	}
}
