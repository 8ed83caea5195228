using System.Collections.Generic;
using System.Linq;
using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The buckling systems of a model, kept by the ids of their members.
	/// </summary>
	public class SystemLengthsInModel : ISystemLengthsInModel
	{
		private readonly Dictionary<int, ISystemLength1D> systems = new Dictionary<int, ISystemLength1D>();

		public bool GetSystemByIdMember1D(IMember1D member, out ISystemLength1D systemLength)
		{
			return this.systems.TryGetValue(member.Id, out systemLength);
		}

		public void AddSystemLengthToCreatedSystem(ISystemLength1D systemLength)
		{
			foreach (IMember1D member in systemLength.Members1D)
			{
				this.systems[member.Id] = systemLength;
			}
		}

		public void RemoveSysLengthForIdMember(IModelItem member)
		{
			if (this.systems.TryGetValue(member.Id, out ISystemLength1D systemLength))
			{
				foreach (int id in this.systems.Where(s => s.Value == systemLength).Select(s => s.Key).ToList())
				{
					this.systems.Remove(id);
				}
			}
		}

		public void CleanSysLength()
		{
			this.systems.Clear();
		}
	}
}
