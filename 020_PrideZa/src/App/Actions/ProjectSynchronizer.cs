/*
 * Saves a project and builds a key string from its design members. SaveProject updates a flag on
 * the project data, writes settings, stores the key and validates. SaveProjectInTransaction wraps
 * this in a NoUndo transaction and picks either a full save or validation alone.
 */
using SyneLin;

namespace App.Actions
{
	internal static class ProjectSynchronizer
	{
		public static void ValidateProjectState(IIdeaProject project)
		{
			// The chained lookup is null-checked at each level, so a project without this data
			// reports nothing.
			if (InstanceHolder018.Invoke(project) != null)
			{
				if (StaticHolder22.Invoke(InstanceHolder018.Invoke(project)) != null)
				{
					DiagnosticsReporter.Report(-125, StaticHolder105.Invoke(StaticHolder22.Invoke(InstanceHolder018.Invoke(project))));
				}
			}
		}

		internal static void SaveProject(IIdeaProject project, CI.DataModel.IContainerStorage storage, int revision = 0)
		{
			CI.ProjectData.IProjectData projectData = StaticHolder22.Invoke(InstanceHolder018.Invoke(project));
			// The flag is combined with OR, so this path can set it but never clear it.
			InstanceHolder100.Invoke(projectData, StaticHolder105.Invoke(projectData) | DiagnosticsReporter.Check(30));
			ProjectSettingsWriter.Invoke(StaticHolder22.Invoke(InstanceHolder018.Invoke(project)), SingletonHolder66.Call(200));
			InstanceHolder013.Invoke(StaticHolder22.Invoke(InstanceHolder018.Invoke(project)), StaticHolder40.Call(CollectDesignMemberNames(project, storage, revision)));
			ValidateProjectState(project);
		}

		internal static void SaveProjectInTransaction(IIdeaProject project, CI.DataModel.IContainerStorage storage)
		{
			try
			{
				// The transaction opened here is closed in the finally block, so it ends even if
				// saving throws.
				SingletonHolder92.Invoke(InstanceHolder0992.Invoke(SingletonHolder1263.Invoke(InstanceHolder018.Invoke(project))), CI.DataModel.TransactionType.NoUndo);
				bool enabled = DiagnosticsReporter.Check(30);
				CI.ProjectData.IProjectData projectData = StaticHolder22.Invoke(InstanceHolder018.Invoke(project));
				InstanceHolder100.Invoke(projectData, StaticHolder105.Invoke(projectData) | enabled);
				if (enabled)
				{
					if (!StaticHolder105.Invoke(StaticHolder22.Invoke(InstanceHolder018.Invoke(project))))
					{
						SaveProject(project, storage);
						return;
					}
				}
				// When the stored value and a newly built key pass the equality check, SaveProject
				// runs; otherwise only validation runs.
				if (StringEqualityChecker.Call(ProjectNameFromModel.Invoke(StaticHolder22.Invoke(InstanceHolder018.Invoke(project))), StaticHolder40.Call(CollectDesignMemberNames(project, storage))))
				{
					SaveProject(project, storage);
					return;
				}
				ValidateProjectState(project);
			}
			finally
			{
				SingletonHolder074.Invoke(InstanceHolder0992.Invoke(SingletonHolder1263.Invoke(InstanceHolder018.Invoke(project))));
			}
		}

		internal static string CollectDesignMemberNames(IIdeaProject project, CI.DataModel.IContainerStorage storage, int revision = 0)
		{
			// Members from both collections of each substructure are appended one by one; with no
			// substructures the text stays empty and the key holds only prefix, flag and revision.
			string text = "";
			foreach (GALVENO.StructModel.Structure.ISubStructure subStructure in storage.GetContainer<GALVENO.StructModel.Structure.ISubStructure>())
			{
				foreach (GALVENO.StructModel.Structure.IDesignMemberInSubStructure member in InstanceHolder0942.Invoke(StaticHolder96.Invoke(subStructure)))
				{
					text = SingletonHolder313.Call(text, SingletonHolder82.Invoke(DesignMemberUnwrapper.Invoke(member)));
				}
				foreach (GALVENO.StructModel.Structure.IDesignMemberInSubStructure member in StaticHolder03.Invoke(StaticHolder96.Invoke(subStructure)))
				{
					text = SingletonHolder313.Call(text, SingletonHolder82.Invoke(DesignMemberUnwrapper.Invoke(member)));
				}
			}
			string prefix = SingletonHolder109.Invoke(StaticHolder22.Invoke(InstanceHolder018.Invoke(project)));
			bool flag = StaticHolder105.Invoke(StaticHolder22.Invoke(InstanceHolder018.Invoke(project)));
			// The parts join as prefix, flag, revision, member text, so a change in any of them
			// changes the key.
			return StringConcatenator.Call(prefix, BoolToStringConverter.Call(ref flag), SingletonHolder733.Call(ref revision), text);
		}
	}
}
