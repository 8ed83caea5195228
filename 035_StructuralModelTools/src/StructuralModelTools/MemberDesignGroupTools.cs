using System;
using System.Linq;
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;

namespace StructuralModelTools
{
	/// <summary>
	/// Lookups between physical members, design members and check members (design groups) of the
	/// structural model, over the model's containers (the first-commit MemberDesignGroupTools.cs
	/// beside it reads another version's design index and is kept out).
	/// </summary>
	public static class MemberDesignGroupTools
	{
		/// <summary>
		/// Gets the design member the member belongs to, or null.
		/// </summary>
		public static IDesignMember GetDesignMember(IStructuralModel structModel, IModelItem mb)
		{
			if (mb == null || structModel == null)
			{
				throw new ArgumentNullException($"{nameof(MemberDesignGroupTools)}.{nameof(GetDesignMember)}");
			}

			if (!structModel.ContainerStorage.TryGetContainer<IDesignMember>(out var container))
			{
				return null;
			}

			return container.GetElements().Values.FirstOrDefault(dm => dm.Members.Contains(mb));
		}

		/// <summary>
		/// Gets the check member (design group) that holds the item among its group members, or null.
		/// </summary>
		public static ICheckMember GetCheckMember(IStructuralModel structModel, IModelItem mb)
		{
			if (!structModel.ContainerStorage.TryGetContainer<ICheckMember>(out var container))
			{
				return null;
			}

			return container.GetElements().Values.FirstOrDefault(cm => cm is IDesignGroup group && group.GroupMembers.Contains(mb));
		}
	}
}
