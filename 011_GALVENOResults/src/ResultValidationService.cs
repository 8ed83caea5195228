using System.Collections.Generic;
using System.Linq;
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.Services.CheckResults;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;

namespace GALVENO.Results
{
	/// <summary>
	/// The project's result validation: gathers the items whose results a change made out of date,
	/// and on <see cref="CommitChanges"/> removes their check results from the check result storage.
	/// </summary>
	public class ResultValidationService : IResultValidationService
	{
		private readonly IStructuralModel structuralModel;

		private readonly Dictionary<IModelItem, ResultType> invalidItems = new Dictionary<IModelItem, ResultType>();

		private readonly HashSet<IDesignMember> affectingDesignMembers = new HashSet<IDesignMember>();

		public ResultValidationService(IStructuralModel structuralModel, IProjectResultManager projectResultManager, ICheckResultStorage checkResultStorage)
		{
			this.structuralModel = structuralModel;
			this.ProjectResultManager = projectResultManager;
			this.CheckResultStorage = checkResultStorage;
		}

		/// <summary>Gets the result manager of the project whose results are validated.</summary>
		public IProjectResultManager ProjectResultManager { get; }

		/// <summary>Gets the storage the out-of-date check results are removed from.</summary>
		public ICheckResultStorage CheckResultStorage { get; }

		/// <summary>
		/// Marks every check member of the model; steel and concrete design requests mark only the
		/// check members of that material, as the tendon designer's service does.
		/// </summary>
		public void InvalidateResOnWholeStructure(ResultType request)
		{
			if (structuralModel?.ContainerStorage == null || !structuralModel.ContainerStorage.TryGetContainer(out IContainer<ICheckMember> checkMembers))
			{
				return;
			}

			foreach (ICheckMember checkMember in checkMembers.ToList())
			{
				if (request == ResultType.SteelDesign || request == ResultType.ConcreteDesign)
				{
					bool isSteel = IsSteel(checkMember);
					if (isSteel != (request == ResultType.SteelDesign))
					{
						continue;
					}
				}

				InvalidateResCheckMember(checkMember, request, true);
			}
		}

		public void InvalidateResCheckMember(ICheckMember checkMember, ResultType resultType, bool affectDesignMembers)
		{
			Mark(checkMember, resultType);
		}

		/// <summary>True when any of the requested kinds is pending on the check member.</summary>
		public bool IsInvalidateResCheckMember(ICheckMember checkMember, ResultType resultType)
		{
			return invalidItems.TryGetValue(checkMember, out ResultType state) && (state & resultType) > ResultType.None;
		}

		/// <summary>
		/// Marks the design member; with <paramref name="affectOwningCheckMember"/> the check members
		/// whose group holds it (or one of its members) are marked too when the changes are committed.
		/// </summary>
		public void InvalidateResDesignMember(IDesignMember designMember, ResultType resultType, bool affectOwningCheckMember)
		{
			Mark(designMember, resultType);
			if (affectOwningCheckMember)
			{
				affectingDesignMembers.Add(designMember);
			}
		}

		/// <summary>
		/// Marks the member and, when the changes are committed, the design members that hold it.
		/// </summary>
		public void InvalidateResMember1D(IMember1D member, ResultType resultType)
		{
			Mark(member, resultType);
		}

		/// <summary>
		/// Removes from the check result storage the results of every marked item, of the design
		/// members holding a marked member, then forgets the marks.
		/// </summary>
		public void CommitChanges()
		{
			if (CheckResultStorage != null && invalidItems.Count > 0)
			{
				var items = new HashSet<IModelItem>(invalidItems.Keys);
				if (structuralModel?.ContainerStorage != null && structuralModel.ContainerStorage.TryGetContainer(out IContainer<IDesignMember> designMembers))
				{
					foreach (IDesignMember designMember in designMembers.Where(dm => dm.Members.Any(items.Contains)).ToList())
					{
						items.Add(designMember);
					}
				}

				if (structuralModel?.ContainerStorage != null && affectingDesignMembers.Count > 0 && structuralModel.ContainerStorage.TryGetContainer(out IContainer<ICheckMember> checkMembers))
				{
					// A check member is a design group of design members (or of members).
					var members = new HashSet<IModelItem>(affectingDesignMembers.SelectMany(dm => dm.Members).Concat(affectingDesignMembers));
					foreach (ICheckMember checkMember in checkMembers.Where(cm => (cm as IDesignGroup)?.GroupMembers.Any(members.Contains) ?? (cm is IDesignMember dm && dm.Members.Any(members.Contains))).ToList())
					{
						items.Add(checkMember);
					}
				}

				foreach (IModelItem item in items)
				{
					CheckResultStorage.Remove(CheckResultStorage.QueryWithElement(item).Cast<object>().ToList());
				}
			}

			invalidItems.Clear();
			affectingDesignMembers.Clear();
		}

		private void Mark(IModelItem item, ResultType resultType)
		{
			invalidItems.TryGetValue(item, out ResultType state);
			invalidItems[item] = state | resultType;
		}

		/// <summary>
		/// A check member is steel when the begin cross-section of its leading design member's first
		/// member's first element is steel (as the tendon designer's service judges its groups).
		/// </summary>
		private static bool IsSteel(ICheckMember checkMember)
		{
			var designMember = (checkMember as IDesignGroup)?.Validator?.LeadingMember as IDesignMember ?? checkMember as IDesignMember;
			var member = designMember?.Members.FirstOrDefault() as IMember1D;
			var element = member?.Elements1D.FirstOrDefault();
			var components = element?.CrossSectionBegin?.Components?.Items;
			return components != null && components.Count > 0 && components[0].Material is GALVENO.StructModel.Libraries.Material.IMatSteel;
		}
	}
}
