/*
 * Backs a property grid that edits one or more combinations at once, showing a shared Name,
 * Description, envelope type and combination type. SetModel loads the items, takes each field from
 * the first item, and switches a field to TestForAdditionalState.SIGN_OF_MULTIPLE_VALUES wherever
 * an item differs; it then calls Initialize and Update. BuildProperties offers fixed choice lists
 * for the two type fields and adds the marker as a choice only while that field is mixed. Setting
 * a property to a concrete value writes it to every item. The two type setters also flag every
 * item as changed when any item held another value.
 */
using GALVENO.StructModel.Loading;
using GALVENO.UI.Common.Controls;
using SyneLin.Controls.PropertyGrid;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;

namespace PrideZa.ViewModels.LoadConfig
{
    public class CombinationWithOutEditingViewModel : PropertyGridViewModelBase
    {
        /// <summary>
        /// Each of these fields holds either the value shared by all loaded items or the
        /// multiple-values marker. SetModel writes them directly, so loading never pushes values
        /// back into the items.
        /// </summary>
        private string name;
        private string description;
        private string type;
        private string evnType;

        /// <summary>
        /// Filled only by SetModel, which adds nothing but CombinationItem instances, so the `as
        /// CombinationItem` casts in the setters do not yield null for its entries.
        /// </summary>
        private ObservableCollection<CombinationNewObj> model;

        public CombinationWithOutEditingViewModel()
            : base()
        {
            this.model = new ObservableCollection<CombinationNewObj>();
        }

        #region Properties

        public string Name
        {
            get { return this.name; }
            set
            {
                // The callback passed to SetProperty copies the name to every item. The marker
                // itself is never copied, so choosing it leaves each item's own name in place.
                bool b = this.SetProperty(ref this.name, value, () =>
                {
                    if (this.name != TestForAdditionalState.SIGN_OF_MULTIPLE_VALUES)
                    {
                        foreach (var item in this.model)
                        {
                            (item as CombinationItem)?.SetStackName(this.name);
                        }
                    }
                });
            }
        }

        public string Description
        {
            get { return this.description; }
            set
            {
                // Follows the same rule as Name: the marker is never written into the items'
                // descriptions.
                bool b = this.SetProperty(ref this.description, value, () =>
                {
                    if (this.description != TestForAdditionalState.SIGN_OF_MULTIPLE_VALUES)
                    {
                        foreach (var item in this.model)
                        {
                            (item as CombinationItem)?.SetStackDescription(this.description);
                        }
                    }
                });
            }
        }

        public string EvnType
        {
            get { return this.evnType; }
            set
            {
                // The marker is ignored outright, so picking the mixed entry in the combo changes
                // neither the field nor the items.
                if (value != TestForAdditionalState.SIGN_OF_MULTIPLE_VALUES)
                {
                    // Enum.Parse throws ArgumentException for any string that is neither the
                    // marker nor a TypeLinEnv member name.
                    TypeLinEnv typeLinEnv = (TypeLinEnv)Enum.Parse(typeof(TypeLinEnv), value);

                    // If even one item holds a different envelope type, every item is flagged as
                    // changed, not only the differing ones. For example, items Design, Design,
                    // CharacteristicSerieability set to Design flag all three. If all items
                    // already match, nothing is flagged here.
                    if (this.model.ToList().Exists(x => (x as CombinationItem)?.EvnType != typeLinEnv))
                    {
                        foreach (var item in this.model)
                        {
                            (item as CombinationItem)?.SetChanged(true);
                        }
                    }

                    // The callback applies the parsed envelope type to each item.
                    bool b = this.SetProperty(ref this.evnType, value, () =>
                    {
                        // apply
                        foreach (var item in this.model)
                        {
                            (item as CombinationItem)?.SetEnvelopeType(typeLinEnv);
                        }
                    });
                    // This runs after every concrete value, even one equal to the current field.
                    // BuildProperties reads EvnType to decide whether the marker choice is
                    // offered.
                    this.Initialize();
                    this.Update();
                }
            }
        }

        public string Type
        {
            get { return this.type; }
            set
            {
                if (value != TestForAdditionalState.SIGN_OF_MULTIPLE_VALUES)
                {
                    TypeOfCombi_EC typeOfCombi_EC = (TypeOfCombi_EC)Enum.Parse(typeof(TypeOfCombi_EC), value);

                    // Follows the same rule as EvnType: a single differing combination type flags
                    // every item as changed.
                    if (this.model.ToList().Exists(x => (x as CombinationItem)?.CombType != typeOfCombi_EC))
                    {
                        foreach (var item in this.model)
                        {
                            (item as CombinationItem)?.SetChanged(true);
                        }
                    }

                    bool b = this.SetProperty(ref this.type, value, () =>
                    {
                        foreach (var item in this.model)
                        {
                            (item as CombinationItem)?.SetCombinationType(typeOfCombi_EC);
                        }
                    });
                    // This runs after every concrete value, even an unchanged one. BuildProperties
                    // reads Type to decide whether the marker choice is offered.
                    this.Initialize();
                    this.Update();
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Builds collection of properties for PropertyGrid
        /// </summary>
        protected override void BuildProperties()
        {
            // When CanUpdate is false, this call adds no category and no items to the grid.
            if (!this.CanUpdate())
            {
                return;
            }

            PGCategory c = this.AddCategory("_Identification");
            PGItem name = this.AddItemProperty("_Name", nameof(this.Name));
            PGItem desc = this.AddItemProperty("_Description", nameof(this.Description));

            // Only two envelope types are offered. Each entry pairs the enum name with its value
            // through EnumHelpers.CreateFromDescription.
            List<ListItemData> loadCaseEnvTypeItems = new List<ListItemData>();
            TypeLinEnv valTypeLinEnv = TypeLinEnv.Design;
            loadCaseEnvTypeItems.Add(EnumHelpers.CreateFromDescription(valTypeLinEnv.ToString(), TypeLinEnv.Design));
            valTypeLinEnv = TypeLinEnv.CharacteristicSerieability;
            loadCaseEnvTypeItems.Add(EnumHelpers.CreateFromDescription(valTypeLinEnv.ToString(), TypeLinEnv.CharacteristicSerieability));
            ICollection<ListItemData> items = loadCaseEnvTypeItems;

            // creates collection of possible editor values
            if (this.EvnType == TestForAdditionalState.SIGN_OF_MULTIPLE_VALUES)
            {
                // The marker is added only when the loaded items disagree, so the combo can show
                // the mixed state as its current value.
                items.Add(new ListItemData() { Caption = TestForAdditionalState.SIGN_OF_MULTIPLE_VALUES, StringValue = TestForAdditionalState.SIGN_OF_MULTIPLE_VALUES });
            }

            this.AddComboProperty(
                "EnvTypeProperties",
                 "EnvTypeItems",
                 "EnvTypeCaption",
                 "EnvTypeValue",
                 false,
                 items,
                 string.Empty,
                "_Envelope _Type",
                "_Envelope _Type");

            // Four combination types are offered in this order: ULS permanent and transient, then
            // SLS characteristic, frequent and quasi-permanent.
            List<ListItemData> loadCaseCombTypeItems = new List<ListItemData>();
            TypeOfCombi_EC combOfTypeCombi_EC = TypeOfCombi_EC.ULS_Permanent_And_Transient;
            loadCaseCombTypeItems.Add(EnumHelpers.CreateFromDescription(combOfTypeCombi_EC.ToString(), TypeOfCombi_EC.ULS_Permanent_And_Transient));
            combOfTypeCombi_EC = TypeOfCombi_EC.SLS_Characteristic;
            loadCaseCombTypeItems.Add(EnumHelpers.CreateFromDescription(combOfTypeCombi_EC.ToString(), TypeOfCombi_EC.SLS_Characteristic));
            combOfTypeCombi_EC = TypeOfCombi_EC.SLS_Frequent;
            loadCaseCombTypeItems.Add(EnumHelpers.CreateFromDescription(combOfTypeCombi_EC.ToString(), TypeOfCombi_EC.SLS_Frequent));
            combOfTypeCombi_EC = TypeOfCombi_EC.SLS_Quasi_Permanent;
            loadCaseCombTypeItems.Add(EnumHelpers.CreateFromDescription(combOfTypeCombi_EC.ToString(), TypeOfCombi_EC.SLS_Quasi_Permanent));
            items = loadCaseCombTypeItems;

            // creates collection of possible editor values
            if (this.Type == TestForAdditionalState.SIGN_OF_MULTIPLE_VALUES)
            {
                // The marker choice is added only while the combination type is mixed across the
                // items.
                items.Add(new ListItemData() { Caption = TestForAdditionalState.SIGN_OF_MULTIPLE_VALUES, StringValue = TestForAdditionalState.SIGN_OF_MULTIPLE_VALUES });
            }

            this.AddComboProperty(
                "CombTypeProperties",
                 "CombTypeItems",
                 "CombTypeCaption",
                 "CombTypeValue",
                 false,
                 items,
                 string.Empty,
                "_Combination Type",
                "_Combination Type");
        }

        internal void SetModel(IList<CombinationNewObj> newCmbs)
        {
            // Null or empty input returns before touching the fields, the model or the grid, so
            // the previous state remains shown.
            if ((newCmbs == null) || (newCmbs.Count == 0))
            {
                return;
            }

            // The fields are seeded from the first item, so it matches itself in the loop below.
            // If the first entry is not a CombinationItem, the fields keep whatever they held
            // before.
            if (newCmbs[0] as CombinationItem != null)
            {
                this.name = (newCmbs[0] as CombinationItem).StackName;
                this.description = (newCmbs[0] as CombinationItem).StackDescription;
                this.evnType = (newCmbs[0] as CombinationItem).EvnType.ToString();
                this.type = (newCmbs[0] as CombinationItem).CombType.ToString();
            }

            // Each field becomes the marker at its first mismatch and stays the marker, since
            // later items are compared against the marker itself. For example, names A, A, B give
            // A after two items and the marker after the third.
            foreach (CombinationNewObj item in newCmbs)
            {
                CombinationItem ilc = item as CombinationItem;
                // Entries that are not a CombinationItem are skipped and never join the model.
                if (ilc != null)
                {
                    if (this.Name != ilc.StackName)
                    {
                        this.name = TestForAdditionalState.SIGN_OF_MULTIPLE_VALUES;
                    }

                    if (this.Description != ilc.StackDescription)
                    {
                        this.description = TestForAdditionalState.SIGN_OF_MULTIPLE_VALUES;
                    }

                    if (this.EvnType != ilc.EvnType.ToString())
                    {
                        this.evnType = TestForAdditionalState.SIGN_OF_MULTIPLE_VALUES;
                    }

                    if (this.Type != ilc.CombType.ToString())
                    {
                        this.type = TestForAdditionalState.SIGN_OF_MULTIPLE_VALUES;
                    }

                    // Loading clears each item's changed flag, so only later edits made through
                    // the setters set it.
                    item.SetChanged(false);
                    this.model.Add(item);
                }
            }

            this.Initialize();
            this.Update();
        }

        #endregion Methods
    }
}
