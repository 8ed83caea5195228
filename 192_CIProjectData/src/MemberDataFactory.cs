using System.Linq;
using CI.DataModel;
using GALVENO.StructModel.Structure;

namespace CI.ProjectData
{
	/// <summary>
	/// Makes the design data of members and keeps it in the container of member data of a storage.
	/// </summary>
	public class MemberDataFactory : IMemberDataFactory
	{
		private readonly IContainerStorage storage;

		/// <summary>
		/// Initializes a new instance of the <see cref="MemberDataFactory"/> class.
		/// </summary>
		/// <param name="storage">The storage that keeps the member data.</param>
		public MemberDataFactory(IContainerStorage storage)
		{
			this.storage = storage;
		}

		/// <inheritdoc/>
		public int Count => this.storage.GetContainer<IMemberData>().Count();

		/// <inheritdoc/>
		public IMemberData CreateBeamData() => new MemberData { MemberType = MemberType.Beam };

		/// <inheritdoc/>
		public IMemberData CreateColumnData() => new MemberData { MemberType = MemberType.Column };

		/// <inheritdoc/>
		public int GetNextId()
		{
			var elements = this.storage.GetContainer<IMemberData>().GetElements();
			return (elements.Count > 0 ? elements.Keys.Max() : 0) + 1;
		}

		/// <inheritdoc/>
		public void Add(IMemberData memberData)
		{
			this.storage.GetContainer<IMemberData>().Add(memberData);
		}
	}
}
