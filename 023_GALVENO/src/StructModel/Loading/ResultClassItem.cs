namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// One load case, combination or combination result offered to (or chosen for) a result class
	/// in the selection dialogs; the dialogs' lists show it by its name.
	/// </summary>
	public class ResultClassItem
	{
		public int Id { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }

		/// <summary>Gets or sets the text of the load's kind (ResultClassProvider.TypeOfLoad).</summary>
		public string TypeOfLoad { get; set; }

		/// <summary>Gets or sets what the item is evaluated as in the class (load case, combination, condition ...).</summary>
		public TypeClassEvaluation TypeClassEvaluation { get; set; }

		public TypeOfCombi TypeOfCombi { get; set; }

		public TypeOfCombi_EC TypeOfCombi_EC { get; set; }

		public override string ToString()
		{
			return this.Name;
		}
	}
}
