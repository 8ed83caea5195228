/*
 * Property grid item that builds its own editor: CreateEditor wraps a RatingPGItemEditor, with the
 * grid item as data context, in a CustomValueEditor.
 */
namespace ConDesignBrowserUI.PropertyGrid
{
	using SyneLin.Controls.PropertyGrid;
	using SyneLin.Controls.PropertyGrid.Editors;

	public class RatingPGItem : PGItem, IPropertyGridEditorService
	{
		#region Construction

		public RatingPGItem(string name, object parent, int ratingPoints)
			: base(name, parent)
		{
			RatingPoints = ratingPoints;
		}

		/// <summary>
		/// Fixed at construction; PGBuilder.AddRating passes 5 unless told otherwise.
		/// </summary>
		public int RatingPoints { get; private set; }
		#endregion

		#region IPropertyGridEditorService

		public ValueEditorBase CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
		{
			var editor = new RatingPGItemEditor() { DataContext = pgItem };
			return new CustomValueEditor(label, pgItem, editor, 22, 22);
		}
		#endregion
	}
}
