namespace CI.ProjectData
{
	/// <summary>
	/// Makes the design data of members (beam data, column data) and keeps it in the model.
	/// </summary>
	public interface IMemberDataFactory
	{
		/// <summary>Gets how many member data the model keeps.</summary>
		int Count { get; }

		/// <summary>Makes design data for beams; <see cref="Add"/> keeps it.</summary>
		IMemberData CreateBeamData();

		/// <summary>Makes design data for columns; <see cref="Add"/> keeps it.</summary>
		IMemberData CreateColumnData();

		/// <summary>Gets the id that the next member data added will get.</summary>
		int GetNextId();

		/// <summary>Keeps the member data in the model under the next id.</summary>
		void Add(IMemberData memberData);
	}
}
