using System.Collections.Generic;
using CI.Common.CheckMember;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.StructModel.Structure;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// A design member's results: the member's own check result and, by check position, the
	/// positions' results. A position met for the first time gets an empty result.
	/// </summary>
	public class DesignMemberResult
	{
		private readonly Dictionary<ICheckPositionOnDesignMember1D, DesignMemberCheckPositionResult> positions =
			new Dictionary<ICheckPositionOnDesignMember1D, DesignMemberCheckPositionResult>();

		public DesignMemberResult(IDesignMember designMember)
		{
			DesignMember = designMember;
		}

		public IDesignMember DesignMember { get; }

		/// <summary>
		/// The member's result: its overall check and import issues.
		/// </summary>
		public ResCheckMember Result { get; set; }

		/// <summary>
		/// The results of the member's check positions.
		/// </summary>
		public IEnumerable<DesignMemberCheckPositionResult> CheckPositionResult => positions.Values;

		public DesignMemberCheckPositionResult this[ICheckPositionOnDesignMember1D checkPosition]
		{
			get
			{
				if (!positions.TryGetValue(checkPosition, out DesignMemberCheckPositionResult result))
				{
					result = new DesignMemberCheckPositionResult(checkPosition);
					positions.Add(checkPosition, result);
				}

				return result;
			}
		}

		/// <summary>
		/// Drops the member's result and its positions' results.
		/// </summary>
		public void Clear()
		{
			Result = null;
			positions.Clear();
		}
	}
}
