namespace SyneLin.StructModel.Libraries.ConstructionStage
{
	/// <summary>
	/// The kind of a construction stage.
	/// </summary>
	public enum StageType
	{
		/// <summary>The first stage of the structure.</summary>
		Initial,

		/// <summary>A stage in which the concrete is cast.</summary>
		Casting,

		/// <summary>A stage that goes on from the previous one.</summary>
		Previous,

		/// <summary>A stage at its real (absolute) time.</summary>
		Realtime,

		/// <summary>The last stage of the structure.</summary>
		Final,
	}
}
