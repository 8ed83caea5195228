/*
 * Backs a property grid for one or more load cases, showing a shared Name, Description and load
 * group. SetModel reads the items, keeps the first item's values, and switches a field to
 * TestForAdditionalState.SIGN_OF_MULTIPLE_VALUES when any item differs; it then calls Initialize
 * and Update. The load group is shown as text: the group name followed by a bracketed relation
 * suffix. BuildProperties turns every known load group into three such choices, one per relation,
 * and adds the combo only while LoadGroup has a value. The setters only store values and push
 * nothing back to the items.
 */
using GALVENO.StructModel.Loading;
using GALVENO.UI.Common.Controls;
using System.Collections.Generic;
using SyneLin.Controls.PropertyGrid;

namespace PrideZa.ViewModels.LoadConfig
{
    public class LoadCaseViewModel : PropertyGridViewModelBase
    {
        /// <summary>
        /// loadGroup keeps the first item's relation even when the items differ. Only
        /// loadGroupDescription carries the marker for a mixed group.
        /// </summary>
        private string name;
        private string description;
        private Relation? loadGroup;
        private string loadGroupDescription;

        public LoadCaseViewModel()
            : base()
        {
        }

        #region Properties

        public string Name
        {
            get { return this.name; }
            set
            {
                bool b = this.SetProperty(ref this.name, value);
            }
        }

        public string Description
        {
            get { return this.description; }
            set
            {
                bool b = this.SetProperty(ref this.description, value);
            }
        }

        public Relation? LoadGroup
        {
            get { return this.loadGroup; }
            set
            {
                bool b = this.SetProperty(ref this.loadGroup, value);
            }
        }

        public string LoadGroupDescription
        {
            get { return this.loadGroupDescription; }
            set
            {
                bool b = this.SetProperty(ref this.loadGroupDescription, value);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Builds collection of properties for PropertyGrid
        /// </summary>
        protected override void BuildProperties()
        {
            if (!this.CanUpdate())
            {
                return;
            }

            PGCategory c = this.AddCategory("_Identification");
            PGItem name = this.AddItemProperty("_Name", nameof(this.Name));
            PGItem desc = this.AddItemProperty("_Description", nameof(this.Description));

            Relation? editValue = this.LoadGroup;
            // With no relation, the load group combo is left out of the grid entirely.
            if (editValue.HasValue)
            {
                List<ListItemData> loadGroupItems = new List<ListItemData>();

                // possible editor values
                foreach (KeyValuePair<int, ILoadGroup> loadGroup in LoadModelHelper.LoadGroups)
                {
                    loadGroupItems.Add(EnumHelpers.CreateFromDescription(this.NameWithRelation(loadGroup.Value.Name, Relation.Characteristic), this.NameWithRelation(loadGroup.Value.Name, Relation.Characteristic)));
                    loadGroupItems.Add(EnumHelpers.CreateFromDescription(this.NameWithRelation(loadGroup.Value.Name, Relation.Frequent), this.NameWithRelation(loadGroup.Value.Name, Relation.Frequent)));
                    loadGroupItems.Add(EnumHelpers.CreateFromDescription(this.NameWithRelation(loadGroup.Value.Name, Relation.QuasiPermanent), this.NameWithRelation(loadGroup.Value.Name, Relation.QuasiPermanent)));
                }

                if (this.LoadGroupDescription == TestForAdditionalState.SIGN_OF_MULTIPLE_VALUES)
                {
                    // The marker entry lets the combo show a mixed load group as its current
                    // value.
                    loadGroupItems.Add(new ListItemData() { Caption = TestForAdditionalState.SIGN_OF_MULTIPLE_VALUES, StringValue = TestForAdditionalState.SIGN_OF_MULTIPLE_VALUES });
                }

                this.AddComboProperty(
                    "LoadCasePropertyGroup",
                    "LoadGroups",
                    "LoadGroupCaption",
                    "LoadGroupValue",
                    false,
                    loadGroupItems,
                    string.Empty,
                    "_Load Group",
                    "_Load Group");
            }
        }

        internal void SetModel(IList<LoadCaseItem> loadCaseItems)
        {
            // Null or empty input returns before any field changes, leaving the earlier values and
            // grid in place.
            if ((loadCaseItems == null) || (loadCaseItems.Count == 0))
            {
                return;
            }

            this.name = loadCaseItems[0].StackName;
            this.description = loadCaseItems[0].StackDescription;
            this.loadGroup = loadCaseItems[0].Relation;
            // When GetLoadGroup returns null, the name concatenates as an empty string and
            // RelationToString(null) returns empty. The description then becomes an empty string
            // rather than null.
            this.loadGroupDescription = LoadModelHelper.GetLoadGroup(loadCaseItems[0].LoadCase.Comb_uhash)?.Name +
                this.RelationToString(LoadModelHelper.GetLoadGroup(loadCaseItems[0].LoadCase.Comb_uhash)?.Relation);

            foreach (LoadCaseItem item in loadCaseItems)
            {
                if (this.Name != item.StackName)
                {
                    this.name = TestForAdditionalState.SIGN_OF_MULTIPLE_VALUES;
                }

                if (this.Description != item.StackDescription)
                {
                    this.description = TestForAdditionalState.SIGN_OF_MULTIPLE_VALUES;
                }

                // A relation that differs from the first item's marks the description as mixed.
                // The relation field itself stays at the first item's value.
                if (!this.LoadGroup.Equals(item.Relation))
                {
                    this.loadGroupDescription = TestForAdditionalState.SIGN_OF_MULTIPLE_VALUES;
                }

                // The description is rebuilt for each item exactly as above and compared as text,
                // so items in different groups with the same relation also end up mixed. The field
                // is never null at this point, since it was set to a concatenated string or the
                // marker.
                if (!this.LoadGroupDescription.Equals(LoadModelHelper.GetLoadGroup(item.LoadCase.Comb_uhash)?.Name +
                this.RelationToString(LoadModelHelper.GetLoadGroup(item.LoadCase.Comb_uhash)?.Relation)))
                {
                    this.loadGroupDescription = TestForAdditionalState.SIGN_OF_MULTIPLE_VALUES;
                }
            }

            this.Initialize();
            this.Update();
        }

        private string NameWithRelation(string name, Relation rel)
        {
            // Example: name G with Relation.Frequent gives G followed by "(", STRING_RELATION_FRE
            // and ")".
            string ret = name + this.RelationToString(rel);
            return ret;
        }

        private string RelationToString(Relation? rel)
        {
            // Null and any relation other than the three listed give an empty suffix, so the bare
            // group name is used.
            if (rel != null)
            {
                switch (rel)
                {
                    case Relation.Characteristic:
                        return "(" + Constants.STRING_RELATION_CHA + ")";
                    case Relation.Frequent:
                        return "(" + Constants.STRING_RELATION_FRE + ")";
                    case Relation.QuasiPermanent:
                        return "(" + Constants.STRING_RELATION_QUP + ")";
                    default:
                        return string.Empty;
                }
            }

            return string.Empty;
        }

        #endregion Methods
    }
}
