namespace PrideZa.Structure.Presentation
{
	/// <summary>
	/// Profile of views that the application can support
	/// </summary>
	public enum ApplicationViewProfile
	{
		/// <summary>
		/// Profile for all modules (structure, loading, connections)
		/// </summary>
		General,

		/// <summary>
		/// Profile for steel project
		/// </summary>
		Steel,


		/// <summary>
		/// Profile for concrete project
		/// </summary>
		Concrete
	}
}
