/*
 * Holds one process-wide IIdeaProject, resolved from the shared container on first access; Clean
 * disposes it and clears the field, so the next access resolves a new instance.
 */
using Unity;

namespace SyneLin.WsBase.DataProvider
{
    public static class IdeaProjectSingleton
    {
        static IIdeaProject ideaProject = null;
        static IdeaProjectSingleton()
        {
            ideaProject = null;
        }

		public static IIdeaProject IdeaProject
		{
			get
			{
                if (ideaProject == null)
                {
                    ideaProject = SharedAppData.Container.Resolve<IIdeaProject>();
                }
				return ideaProject;
			}
		}

		public static void Clean()
		{
            if (ideaProject != null)
            {
                ideaProject.Dispose();
            }
            ideaProject = null;
        }
    }
}
