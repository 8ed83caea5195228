/*
 * A property-grid item that lets the user pick a material ID, shown as a combo of Rec entries and
 * backed by a button editor that can create a new material. The constructor builds the list from
 * the context's materials, keeping only those whose type matches the record's MatFilter, with an
 * optional "Use" entry of Id 0 placed first. ParseUnknownParam maps the stored ID to a list entry,
 * and UpdateUnknownParam writes a chosen entry back into the DataRec. The dialog callback stores
 * the new material, selects it and appends it to the list. myMatList and myActualItem are the
 * state shared by all of these paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SyneLin.Controls.PropertyGrid;
using SyneLin.WsLib;
using CI.BasicTypes;
using SyneLin.WsLibCssService;
using System.Windows;

namespace DRDModeler.DRDPlugIn
{
    public class MatPropertyVM: WsLibPropertyItem, IPropertyGridEditorService
    {
        #region MatList
        public class Rec
        {
            public Rec()
            {

            }
            public int Id { get; set; }
            public string Name { get; set; }

            public override string ToString()
            {
                return Name;
            }
        }

        List<Rec> myMatList;
        public List<Rec> MatList
        {
            set
            {
                // When the same instance is assigned, no copy is made, but SetItems still runs.
                // RefreshList depends on this to show entries appended in place.
                if (myMatList != value)
                {
                    myMatList = value.ToList();
                }
                SetItems(myMatList.ToArray());
                RaisePropertyChanged(strings.GetString(exi_file.Document));
            }
        }
        #endregion
        #region ActualItem
        int myActualItem;
        public int ActualItem
        {
            set
            {
                // An unchanged value returns early, so no change notification is raised.
                if (myActualItem == value)
                    return;
                myActualItem = value;
                RaisePropertyChanged(strings.GetString(exi_file.Document));
            }
        }
        #endregion

        private IDRDEditorWr myContext;

        public MatPropertyVM(DefineRec def, DataRec data, string category, Action<DataRec> onChanged, IDRDEditorWr context)
            : base(def, data, category, null, onChanged)
        {
            var matData = new DataWrapper<MatOpCmdProp>(data);

            // ActualItem is set before the list exists; ParseUnknownParam later matches it against
            // the list.
            ActualItem = matData.Data.MatId;

            myContext = context;

			List<Rec> list = new List<Rec>();
			if (matData.Data.HasUse)
			{
				// Id 0 marks the "Use" choice, so a stored MatId of 0 selects this entry.
				list.Add(new Rec { Id = 0, Name = this.GetResourceString(exi_uiutils.Use) });
			}
			
			foreach (var mat in myContext.Materials.Items)
			{
				if (mat.Material.Type == matData.Data.MatFilter)
				{
					list.Add(new Rec { Id = mat.Id, Name = mat.Name });
				}
			}
			MatList = list;
		}

        public override object ParseUnknownParam(DataRec data, SyneLin.Common.IUnitData unit)
        {
            // If the stored ID is not in the list, the first entry is shown instead. For example,
            // MatId 7 with no matching material shows "Use" when HasUse is set, or else the first
            // filtered material.
            var value = myMatList.Find(o => o.Id == myActualItem);
            if (value == null)
                value = myMatList[0];
            return value;
        }

        public override bool UpdateUnknownParam(object value, DataRec data, SyneLin.Common.IUnitData unit, Action<DataRec> onChangedData)
        {
            // A null selection returns false and leaves the data untouched.
            if (value == null)
                return false;
            var matData = new DataWrapper<MatOpCmdProp>(data);
			matData.Data.MatId = ((Rec)value).Id;
            ActualItem = matData.Data.MatId;
            // The ID is saved into the DataRec before listeners are notified, so onChangedData
            // sees the new value.
            matData.Save();

			RaisePropertyChanged(strings.GetString(exi_file.Document));
            if (onChangedData != null)
                onChangedData(data);
            return true;
	
		}
		#region BtnMaterial
		private void RefreshList()
		{
				MatList = myMatList;
		}
		#endregion
		#region IPropertyGridEditorService Members
		/// <summary>
		/// The UserDefinedCombo type makes the grid show myMatList as a drop-down.
		/// </summary>
		public override Type PropertyTypeUnknownParam(DefineRec def)
        {
            return typeof(UserDefinedCombo);
        }

        ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
        {
            var matData = new DataWrapper<MatOpCmdProp>(myData);
			var matCategory = matData.Data.MatFilter;
			// Steel materials open ShowDialogDeviationCodes, and every other type opens
			// ShowBimDeviationCodesDialog. The result callbacks of the two branches are the same.
			if (matCategory == SyneLin.WsLibCssService.MaterialType.Steel)
            {
				Action<MaterialMprlData> action = new Action<MaterialMprlData>((mat) =>
				{
					if (mat != null)
					{
						// StoreMaterial returns the new material's ID. The display name is then
						// read back from Materials by that ID rather than from the dialog result.
						int newId = myContext.StoreMaterial(mat, true);
						matData.Data.MatId = newId;
						ActualItem = matData.Data.MatId;
						matData.Save();
						var tmp = myContext.Materials.GetMaterial(newId);
						var matNew = new Rec
						{
							Id = newId,
							Name = tmp.Name
						};
						myMatList.Add(matNew);
						// The new entry is appended in place, and reassigning the same list makes
						// SetItems show it.
						RefreshList();
						RaisePropertyChanged(strings.GetString(exi_file.Document));
						if (myOnChangedData != null)
						{
							myOnChangedData(myData);
						}
					}
				});

				return ButtonEditor.Create(label, pgItem, false, (arg) =>
				{
					// The template is fetched on each click, using the MatFilter read when the
					// editor was created.
					var initMat = myContext.GetMaterialTemplate(matData.Data.MatFilter);
					MaterialDialog.ShowDialogDeviationCodes(initMat, action, false);
				});
			}
			else
			{
				Action<MaterialMprlData> action = new Action<MaterialMprlData>((mat) =>
				{
					if (mat != null)
					{
						int newId = myContext.StoreMaterial(mat, true);
						matData.Data.MatId = newId;
						ActualItem = matData.Data.MatId;
						matData.Save();
						var tmp = myContext.Materials.GetMaterial(newId);
						var matNew = new Rec
						{
							Id = newId,
							Name = tmp.Name
						};
						myMatList.Add(matNew);
						RefreshList();
						RaisePropertyChanged(strings.GetString(exi_file.Document));
						if (myOnChangedData != null)
						{
							myOnChangedData(myData);
						}
					}
				});

				return ButtonEditor.Create(label, pgItem, false, (arg) =>
				{
					var initMat = myContext.GetMaterialTemplate(matData.Data.MatFilter);
					MaterialDialog.ShowBimDeviationCodesDialog(initMat, action, false);
				});
			}
        }
		#endregion
	}
}
