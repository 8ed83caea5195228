/*
 * Exposes a combination-type choice stored in a CombiSelectTypeCmdProp as a property-grid item and
 * supplies its own editor control. The selected type id and the ULS flag are read from and written
 * back into the wrapped data, and each real change calls ModifyControl, raises change
 * notifications and invokes the onChanged callback. The list of selectable types is built lazily
 * from CombiTypes, keeping only entries whose flag matches IsUls. It is cached until Refresh or a
 * ULS switch clears it, so the next read rebuilds it.
 */
using CI.Common.Resources;
using CI.Common.UnitConverters;
using SyneLin.Common;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsBasicTypes.Utilities;
using SyneLin.WsLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
    public class CombiSelectTypePropertyVM : WsLibPropertyItem, IPropertyGridEditorService
    {
        #region FIELDS

        IDRDEditorWr myContext;
        /// <summary>
        /// Cache of the filtered type list; null means stale, and the next CombiTypeSources read
        /// rebuilds it.
        /// </summary>
        IList<CombiTypeSourceClass> combiTypeSources;

        #endregion FIELDS
        #region CONSTRUCTORS

        public CombiSelectTypePropertyVM(DefineRec def, DataRec data, string category, IDictionary<int,
            IUnitData> units, IDRDEditorWr context, bool isSLSButtonEnabled, Action<DataRec> onChanged)
            : base(def, data, category, null, onChanged)
        {
            this.myContext = context;
            this.combiTypeSources = null;
            // IsSLS comes only from this constructor flag and is not stored in the wrapped data.
            this.IsSLS = isSLSButtonEnabled;
        
        }

        #endregion CONSTRUCTORS

        #region override

        public override object ParseUnknownParam(DataRec data, IUnitData unit)
        {
            // Returns the inner CombiSelectTypeCmdProp; the explicit cast throws
            // InvalidCastException if the record holds a different wrapper type.
            return ((DataWrapper<CombiSelectTypeCmdProp>)data.Data).Data;
        }

        public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
        {
            // Reports success without writing anything; changes reach the data through the
            // ActualCombiType and IsUls setters.
            return true;
        }

        public override Type PropertyTypeUnknownParam(DefineRec def)
        {
            return null;
        }

        public override void Refresh()
        {
            // The cache is dropped before the notifications so bound readers of CombiTypeSources
            // rebuild it from the current data.
            this.combiTypeSources = null;
            notyfChanged("CombiTypeSources");            
            notyfChanged("CurrectCombiTypeSource");
            notyfChanged("IsUls");
            notyfChanged("TypeComboVisibility");   
        }
        #endregion override

        public Dictionary<int, Tuple<string, bool>> CombiTypes
        {
            get { return ((DataWrapper<CombiSelectTypeCmdProp>)this.myData.Data).Data.CombiTypes; }
        }

        public int ActualCombiType
        {
            get
            {
                return ((DataWrapper<CombiSelectTypeCmdProp>)this.myData.Data).Data.CombiType;
            }

            set
            {
                DataWrapper<CombiSelectTypeCmdProp> actualData = (DataWrapper<CombiSelectTypeCmdProp>)this.myData.Data;
                // Equal values return early, so setting the same id again raises no notification
                // and no callback.
                if (((CombiSelectTypeCmdProp)actualData.Data).CombiType != value)
                {
                    ((CombiSelectTypeCmdProp)actualData.Data).CombiType = value;

                    actualData.ModifyControl();

                    this.notyfChanged("ActualCombiType");

                    if (this.myOnChangedData != null)
                    {
                        myOnChangedData(this.myData);
                    }
                }
            }
        }

        public bool IsSLS { get; set; }

        public bool IsUls
        {
            get { return ((DataWrapper<CombiSelectTypeCmdProp>)this.myData.Data).Data.IsLoadSetULS; }
            set
            {
                DataWrapper<CombiSelectTypeCmdProp> actualData = (DataWrapper<CombiSelectTypeCmdProp>)this.myData.Data;
                if (((CombiSelectTypeCmdProp)actualData.Data).IsLoadSetULS != value)
                {
                    ((CombiSelectTypeCmdProp)actualData.Data).IsLoadSetULS = value;
                    actualData.ModifyControl();
                    this.notyfChanged("IsUls");
                    // The cache is cleared before notifying so the rebuilt list uses the new ULS
                    // filter.
                    combiTypeSources = null;
                    
                    this.notyfChanged("CombiTypeSources");
                    this.notyfChanged("CurrectCombiTypeSource");
                    this.notyfChanged("TypeComboVisibility");
                    
                    // The selected id is reset to 1 for ULS and 512 otherwise. This goes through
                    // ActualCombiType, which fires its own callback when the id changes, so the
                    // callback below can run a second time.
                    if (value)
                    {
                        this.ActualCombiType = 1;
                    }
                    else
                    {
                        this.ActualCombiType = 512;
                    }
                    
                    if (this.myOnChangedData != null)
                    {
                        myOnChangedData(this.myData);
                    }
                }
            }
        }

        #region CombiTypeSources

        public IEnumerable<CombiTypeSourceClass> CombiTypeSources { get
        {
            if (combiTypeSources == null)
            {
                this.SetCombiTypeSources();
            }

            return combiTypeSources;
        }}
        
        public CombiTypeSourceClass CurrectCombiTypeSource
        {
            get
            {
                int id = this.ActualCombiType;
                // Falls back to the first source when the id is not in the list, and to null when
                // the list is empty; for example, ids 1 and 2 with ActualCombiType 5 give the
                // source with id 1.
                return this.CombiTypeSources.Any(c => c.Id == id) ? this.CombiTypeSources.FirstOrDefault(c => c.Id == id) : this.CombiTypeSources.FirstOrDefault();
            }

            set
            {
                // Null is ignored, so an empty list never clears the stored id.
                if (value != null)
                {
                    if (value.Id != this.ActualCombiType)
                    {
                        this.ActualCombiType = value.Id;
                        this.notyfChanged("CurrectCombiTypeSource");
                    }
                }
            }
        }

        public bool TypeComboVisibility
        {
            // True when at least one filtered source has a non-empty name.
            get { return this.CombiTypeSources.Any(c => !string.IsNullOrEmpty(c.Name)); }
        }

        #endregion CombiTypeSources

        ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
        {
            Control control = new CombiSelectType();
            // The Tag carries the property-grid item so the control can reach it.
            control.Tag = pgItem;
            return new SyneLin.Controls.PropertyGrid.PropertyPicItems(label, pgItem, control, 22, 22);
        }

        #region private methods

        private void SetCombiTypeSources()
        {
            // The field is assigned before the loop so the CurrectCombiTypeSource read below sees
            // a non-null list instead of calling back into this method.
            combiTypeSources = new List<CombiTypeSourceClass>();

            foreach (KeyValuePair<int, Tuple<string, bool>> elementI in this.CombiTypes)
            {
                // Item2 of each CombiTypes entry is its ULS flag and Item1 its display name; the
                // key becomes the source id.
                if (this.IsUls == elementI.Value.Item2)
                {
                    combiTypeSources.Add(new CombiTypeSourceClass(elementI.Value.Item1, elementI.Key, elementI.Value.Item2));
                }
            }

            // If the current choice is not in the new list, the first entry is selected, which
            // writes its id through ActualCombiType; a null from an empty list is ignored by the
            // setter.
            if (!combiTypeSources.Contains(this.CurrectCombiTypeSource))
            {
                this.CurrectCombiTypeSource = combiTypeSources.FirstOrDefault();
            }
                        
            notyfChanged("CurrectCombiTypeSource");
        }

        #endregion private methods
    }
}
