namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// One check type that a load combination may take, as the combination editors offer it:
	/// its text, its type id and whether it is an ultimate limit state type.
	/// </summary>
	public class CombiTypeSourceClass
	{
		public CombiTypeSourceClass(string name, int id, bool isULS)
		{
			this.Name = name;
			this.Id = id;
			this.IsULS = isULS;
		}

		public string Name { get; }

		public int Id { get; }

		public bool IsULS { get; }
	}
}
