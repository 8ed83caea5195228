namespace GALVENO.UI.Common
{
	/// <summary>
	/// How a presenter registered in a <see cref="ControlEditabilityDictionary"/> may be edited. The
	/// presenters read it under several names; the names of one meaning share its value.
	/// </summary>
	public enum IsEditable
	{
		/// <summary>The whole presenter is enabled.</summary>
		Editable = 0,
		All = Editable,
		Yes = Editable,

		/// <summary>The whole presenter is disabled.</summary>
		NotEditable = 1,
		NoEdit = NotEditable,
		No = NotEditable,
		False = NotEditable,

		/// <summary>The presenter is enabled; of its bound fields, only the listed ones are.</summary>
		EditableSelected = 2,
		BindedOnly = EditableSelected,
		SelectedEditable = EditableSelected,
		ControlIsEditable = EditableSelected,
		True_Editable = EditableSelected,

		/// <summary>The presenter is enabled; of its bound fields, the listed ones are disabled.</summary>
		NotEditableSelected = 3,
		BindedOnlyReverse = NotEditableSelected,
		SelectedReadOnly = NotEditableSelected,
		BindablePropertyEditsModel = NotEditableSelected,

		/// <summary>The presenter control itself is disabled (the SIA concrete presenter's value).</summary>
		ControlIsDisabled = 4,
	}
}
