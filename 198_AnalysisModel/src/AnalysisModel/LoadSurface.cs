using CI.Geometry3D;

namespace AnalysisModel
{
	/// <summary>
	/// A load on the edge or face of a 2D element: the load case, the element, the kind of action,
	/// the direction in global axes and the load's value at each of the element's (up to four) nodes.
	/// </summary>
	public class LoadSurface
	{
		public int LoadCaseId { get; private set; }

		public int MemberId { get; private set; }

		public int ActionType { get; private set; }

		public Vector3D NthGlobalDirection { get; private set; } = new Vector3D();

		public double ConcentratedLoad1 { get; set; }

		public double ConcentratedLoad2 { get; set; }

		public double ConcentratedLoad3 { get; set; }

		public double ConcentratedLoad4 { get; set; }

		public void AddToLoadCase(int loadCaseId)
		{
			LoadCaseId = loadCaseId;
		}

		public void SetMember(int memberId)
		{
			MemberId = memberId;
		}

		public void SetActionType(int actionType)
		{
			ActionType = actionType;
		}

		public object Clone()
		{
			LoadSurface clone = (LoadSurface)MemberwiseClone();
			clone.NthGlobalDirection = new Vector3D(NthGlobalDirection.X, NthGlobalDirection.Y, NthGlobalDirection.Z);
			return clone;
		}
	}
}
