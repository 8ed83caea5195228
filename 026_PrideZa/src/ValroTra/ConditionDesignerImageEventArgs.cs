using System;
using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: The id of the project.</summary>
	internal static class ConditionDesignerImageEventArgs
	{
		public static Guid ToggleVector(ProjectInfo projectInfo)
		{
			return projectInfo.ProjectId;
		}
	}
}
