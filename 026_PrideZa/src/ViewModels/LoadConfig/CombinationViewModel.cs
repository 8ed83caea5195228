/*
 * Edits one or more combination objects at once through a property grid. SetModel loads the
 * selection: it seeds each field from the first CombinationItem and turns a field into
 * Tag.MultipleValues where any item differs. BuildProperties lays out a General category with two
 * text boxes and two combos, and adds a MultipleValues entry to a combo when its value is mixed.
 * Setting a property writes the value to every item in model and skips the marker; the two enum
 * setters also flag items as modified and refresh the grid.
 */
using GALVENO.StructModel.Loading;
using SyneLin.Controls.PropertyGrid;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GALVENO.UI.Common.Controls;

namespace PrideZa.ViewModels.LoadConfig
{
	public class CombinationViewModel : PropertyGridViewModelBase
	{
		private string name;
		private string description;
		private string type = "";
		private string evnType = "";

		public CombinationViewModel()
		{
			model = new ObservableCollection<CombinationNewObj>();
		}

        /// <inheritdoc />
        protected override void BuildProperties()
		{
			if (!CanProcessBuild())
			{ 
				return;
			}

			var gen = AddPgMenu<PGCategory>("$General", "$General", null);
			AddTextBox("$General", nameof(Name), "$Name", null, null, true, null);
			AddTextBox("$General", nameof(Description), "$Description", null, null, true, null);
			// envtype
			var envtypes = new List<ListItemData>();
			// Keys are enum names from ToString, which the EvnType setter parses back with
			// Enum.Parse; the visible text comes from Enum.DisplayName.
			TypeLinEnv typeLinEnv = TypeLinEnv.enPermanentLoad;
			envtypes.Add(new ListItemData(typeLinEnv.ToString(), Enum.DisplayName(typeLinEnv)));
			typeLinEnv = TypeLinEnv.enTemperatureLoad;
			envtypes.Add(new ListItemData(typeLinEnv.ToString(), Enum.DisplayName(typeLinEnv)));
			ICollection<ListItemData> envtypesList = envtypes;
			// The marker entry exists only for a mixed selection, so the combo can show that
			// state; it is not an enum name, which is why the setter ignores it.
			if (EvnType == Tag.MultipleValues)
			{
				envtypesList.Add(new ListItemData(Tag.MultipleValues, Tag.MultipleValues));
			}

			AddCombo("$General", nameof(EvnType), "$EnvType", null, envtypesList, null, "Key", "Value", false, null);
			// combitype
			var combitypes = new List<ListItemData>();
			TypeOfCombi_EC typeOfCombi_EC = TypeOfCombi_EC.enGeneral;
			combitypes.Add(new ListItemData(typeOfCombi_EC.ToString(), Enum.DisplayName(typeOfCombi_EC)));
			typeOfCombi_EC = TypeOfCombi_EC.enFrequent;
			combitypes.Add(new ListItemData(typeOfCombi_EC.ToString(), Enum.DisplayName(typeOfCombi_EC)));
			typeOfCombi_EC = TypeOfCombi_EC.enQuasiPermanent;
			combitypes.Add(new ListItemData(typeOfCombi_EC.ToString(), Enum.DisplayName(typeOfCombi_EC)));
			typeOfCombi_EC = TypeOfCombi_EC.enRare;
			combitypes.Add(new ListItemData(typeOfCombi_EC.ToString(), Enum.DisplayName(typeOfCombi_EC)));
			ICollection<ListItemData> combitypesList = combitypes;
			if (Type == Tag.MultipleValues)
			{
				combitypesList.Add(new ListItemData(Tag.MultipleValues, Tag.MultipleValues));
			}

			AddCombo("$General", nameof(this.Type), "$Type", null, combitypesList, null, "Key", "Value", false, null);
		}
		/// <summary>
		/// Filled only by SetModel, which adds only CombinationItem instances; the setters cast
		/// every element back to CombinationItem.
		/// </summary>
		Collection<CombinationNewObj> model;

		public string Name { 
			get { return name; } 
			set { 
				// The callback pushes the new name to every selected item unless it is the
				// MultipleValues marker, so a mixed selection keeps each item's own name.
				this.SetProperty(ref name, value, () => {
				                 	if (name != Tag.MultipleValues)
				                 	{
				                 		foreach (var c in model)
				                 		{
				                 			CombinationItem itm = c as CombinationItem;
				                 			itm.Design_Name = name;
				                 		}
				                 	}
				                 });
			} 
		}

		public string Description { 
			get { return description; } 
			set { 
				this.SetProperty(ref description, value, () => {
				                 	if (description != Tag.MultipleValues)
				                 	{
											foreach (var c in model)
											{
												CombinationItem itm = c as CombinationItem;
												itm.Design_Description = description; 
											}
									}
				                 });
			} 
		}

		/// <summary>
		/// Type of load: permanent or temperature
		/// </summary>
		public string EvnType {
			get { 
				return evnType;
			}
			set { 
				// Choosing the marker does nothing: no parse, no write to items, no refresh.
				if (value != Tag.MultipleValues) {
					var typeLinEnv = (TypeLinEnv)System.Enum.Parse(typeof(TypeLinEnv), value);
					// If even one item differs, all items are flagged. For example, with three
					// items where one is temperature and the value chosen is permanent, all three
					// become modified.
					if (model.Where(x => (x as CombinationItem).TypeLinEnv != typeLinEnv).Count() > 0) {
						foreach (var c in model)
						{
							(c as CombinationItem).IsModified = true;
						}
					}
					this.SetProperty(ref evnType, value, () => {
					                 	foreach (var c in model)
					                 	{
					                 		(c as CombinationItem).TypeLinEnv = typeLinEnv;
					                 	}
					                 });
					// Refreshes the grid after the items have been updated, so the display
					// reflects their new state.
					this.RefreshProperty(this);
					this.ServiceProperty(this);
				}
			} 
		}
		/// <summary>
		/// type for combination EC
		/// </summary>
		public string Type { 
			get { return type; } 
			set { 
				if (value != Tag.MultipleValues) {
					var typeCombi = (TypeOfCombi_EC)System.Enum.Parse(typeof(TypeOfCombi_EC), value);
					if (model.Where(x => (x as CombinationItem).TypeOfCombi_EC != typeCombi).Count() > 0) {
						foreach (var c in model)
						{
							(c as CombinationItem).IsModified = true;
						}
					}
					this.SetProperty(ref type, value, () => {
					                 	foreach (var c in model)
					                 	{
					                 		(c as CombinationItem).TypeOfCombi_EC = typeCombi;
					                 	}
					                 });
					this.RefreshProperty(this);
					this.ServiceProperty(this);
				}
			} 
		}
		
		internal void SetModel(IList<CombinationNewObj> newCmbs) {
			// Clearing comes first, so null or empty input leaves an empty selection while the
			// fields keep their previous values.
			model.Clear();
			if (newCmbs == null || newCmbs.Count == 0) {
				return;
			}
			var firstcmb = newCmbs[0] as CombinationItem;
			if (firstcmb != null) {
				// Backing fields are written directly, so the setters do not run and nothing is
				// pushed back to the items or flagged.
				name = firstcmb.Design_Name;
				description = firstcmb.Design_Description;
				evnType = firstcmb.TypeLinEnv.ToString();
				type = firstcmb.TypeOfCombi_EC.ToString();
			}
			// Each field is compared with the value so far. For names A, A, B, the name becomes
			// the marker at B and then stays there.
			foreach (var c in newCmbs)
			{
				var i = c as CombinationItem;
				if (i != null) {
					if (Name != i.Design_Name) {
						name = Tag.MultipleValues;
					}
					if (Description != i.Design_Description) {
						description = Tag.MultipleValues;
					}
					if (EvnType != i.TypeLinEnv.ToString()) {
						evnType = Tag.MultipleValues;
					}
					if (Type != i.TypeOfCombi_EC.ToString()) {
						type = Tag.MultipleValues;
					}
					// Loading resets IsModified, so flags set by later edits start from a clean
					// state.
					i.IsModified = false;
					model.Add(c);
				}
			}
			// The grid is refreshed once, after the whole selection has been merged.
			this.RefreshProperty(this);
			this.ServiceProperty(this);
		}
	}
}
