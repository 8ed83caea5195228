/*
 * Takes the project from a create or open action and keeps the current project for every other
 * action.
 */
using PrideZa.Store.Actions;
using SyneLin;
using Redux;

namespace PrideZa.Store.Reducers
{
	internal static class ProjectReducer
	{
		public static IIdeaProject Invoke(IIdeaProject project, IAction action)
		{
			switch (action)
			{
				case CreateProjectAction a:
					return a.Project;
				case OpenProjectAction a:
					return a.Project;
				default:
					return project;
			}
		}
	}
}
