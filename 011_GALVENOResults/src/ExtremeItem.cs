using CI.DataModel;
using GALVENO.StructModel.Loading;

namespace GALVENO.Results
{
	/// <summary>
	/// One candidate result of an extreme selection: the result array of a combination in a section
	/// of an item. Items of the same array differ in InxProperty, the value they stand for.
	/// </summary>
	public class ExtremeItem : IExtremeItem
	{
		/// <summary>
		/// The result values, a float[] as the result readers give it; shared, not copied.
		/// </summary>
		public object obj;

		/// <summary>
		/// The index of the section in the item's results, or -1 for a position given by dx.
		/// </summary>
		public int section;

		/// <summary>
		/// The position of the section along the item.
		/// </summary>
		public IIdentSection dx;

		public ExtremeItem(IModelItem item, ref CombiDescription combiDescription)
		{
			this.SelectedItem = new ResObjectSelectItem(item);
			this.CombiDescription = combiDescription;
		}

		/// <summary>
		/// The item the result belongs to; a report may point it at the design member it lies in.
		/// </summary>
		public ResObjectSelectItem SelectedItem { get; private set; }

		public IModelItem ModelItem
		{
			get { return this.SelectedItem.ModelItem; }
		}

		/// <summary>
		/// A second item, such as the member of a cross-section item.
		/// </summary>
		public IModelItem ModelItem2 { get; set; }

		public CombiDescription CombiDescription { get; private set; }

		public int InxArray { get; set; }

		public int InxProperty { get; set; }

		public FEMIdent SectionIdent { get; set; }
	}
}
