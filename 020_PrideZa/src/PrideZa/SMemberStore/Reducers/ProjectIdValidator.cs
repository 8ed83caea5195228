using System;

namespace PrideZa.SMemberStore.Reducers
{
	/// <summary>
	/// Whether a state names its project (020's SMemberReducers asserts it of a state that undo or
	/// redo gives back): the project's id, which its info holds, is set.
	/// </summary>
	public static class ProjectIdValidator
	{
		public static bool IsValid(string projectId)
		{
			return Guid.TryParse(projectId, out Guid id) && id != Guid.Empty;
		}
	}
}
