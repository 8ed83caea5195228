/*
 * Property-grid item for choosing one css set, whose id is stored as Body.Case of a CssOpCmdProp
 * wrapped around the item's DataRec. RefreshCssList builds id-and-name records from the design
 * service's setting css sets, optionally narrowed by a callback given the current Case.
 * ParseUnknownParam maps the stored id to a record for display, and UpdateUnknownParam writes the
 * picked record's id back and saves. The combo editor's Edit and New buttons rename or append
 * records in myCssList. The CssList and ActualItem setters raise extended-property markup so the
 * grid redraws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRDModeler.ModelViewModels;
using SyneLin.Controls.PropertyGrid;
using SyneLin.IdeaProject;
using SyneLin.WsBasicTypes;
using SyneLin.WsLib;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;

namespace DRDModeler.DRDPlugIn
{
	public class CssPropertyVM : WsLibPropertyItem, IPropertyGridEditorService
	{
		public class Rec
		{
			public int Id { get; set; }
			public string Name { get; set; }
			public override string ToString()
			{
				return Name;
			}
		}

		/// <summary>
		/// Write-only; copies the list unless it is the same instance. RefreshList passes myCssList
		/// itself, so nothing is copied, but descriptions and markup are still refreshed.
		/// </summary>
		public List<Rec> CssList
		{
			set
			{
				if (myCssList != value)
					myCssList = value.ToList();

				UpdateAdditionalDescription(Descriptions.Get(myCssList));
				UpdateMarkup(MarkType.ExtendedProperty);
			}
		}

		/// <summary>
		/// Unchanged values return early without raising markup.
		/// </summary>
		public int ActualItem
		{
			set
			{
				if (myActualItem == value)
					return;
				myActualItem = value;
				UpdateMarkup(MarkType.ExtendedProperty);
			}
		}

		List<Rec> myCssList;
		int myActualItem;
		IDRDEditorWr myContext;
		/// <summary>
		/// Maps the current Case to the allowed set ids. A null callback, or a null result from it,
		/// lets every set through.
		/// </summary>
		private readonly Func<int, IList<int>> getAvailableCssForHaunchFuncs;

		public CssPropertyVM(DefineRec def, DataRec data, string category, Action<DataRec> onChanged, IDRDEditorWr context, Func<int, IList<int>> getAvailableCssForHaunchFuncs)
			:
				base(def, data, category, null, onChanged)
		{
			var wrData = new DataWrapper<CssOpCmdProp>(data);
			ActualItem = wrData.Body.Case;
			// The context must be assigned before RefreshCssList, which reads the design service
			// through it.
			myContext = context;
			this.getAvailableCssForHaunchFuncs = getAvailableCssForHaunchFuncs;
			RefreshCssList(data);
		}

		void RefreshCssList(DataRec data)
		{
			var wrData = new DataWrapper<CssOpCmdProp>(data);
			IList<int> availableCssForHaunch;
			if (getAvailableCssForHaunchFuncs != null)
				availableCssForHaunch = getAvailableCssForHaunchFuncs(wrData.Body.Case);
			else
				availableCssForHaunch = null;

			var list = new List<Rec>();
			// For example, if the callback returns [3, 5], only the sets with Id 3 or 5 become
			// records.
			foreach (var cssSet in myContext.EDRDDesignService.SettingCssSets)
				if (availableCssForHaunch == null || availableCssForHaunch.Any(i => i == cssSet.Body.Id))
					list.Add(new Rec { Id = cssSet.Body.Id, Name = CssExtension.Get(cssSet) } );


			CssList = list;
		}

		public override object ParseUnknownParam(DataRec data, SyneLin.Common.IUnitData unit)
		{
			DataWrapper<CssOpCmdProp> wrData = new DataWrapper<CssOpCmdProp>(data);
			// For configuration data whose stored id is missing from the list and differs from the
			// current selection, the list is rebuilt before the id is adopted.
			if (wrData.Body.IsConfiguration)	
			{
				if (!myCssList.Any(c => c.Id == wrData.Body.Case))
				{
					if (wrData.Body.Case != myActualItem)
					{
						RefreshCssList(data);
						ActualItem = wrData.Body.Case;
					}
				}
			}
			var result = myCssList.Find(o => o.Id == myActualItem);

			if (result == null)
			{
				// When the stored id matches nothing the first record is shown, and an empty list
				// gives no record.
				result = myCssList.FirstOrDefault();
			}
			return result;
		}

		public override bool UpdateUnknownParam(object value, DataRec data, SyneLin.Common.IUnitData unit, Action<DataRec> onChangedData)
		{
			if (value == null)
			{
				return false;
			}
			DataWrapper<CssOpCmdProp> wrData = new DataWrapper<CssOpCmdProp>(data);
			// The value must be a Rec; the editor hands back the records supplied by
			// ParseUnknownParam.
			wrData.Body.Case = ((Rec)value).Id;
			ActualItem = wrData.Body.Case;
			wrData.Save();
			UpdateMarkup(MarkType.ExtendedProperty);
			onChangedData?.Invoke(data);
			return true;
		}

		public override Type PropertyTypeUnknownParam(DefineRec def)
		{
			return typeof(UserDefinedCombo);
		}

		public override void Refresh()
		{
			// Resetting to -1 keeps the setter below from skipping as unchanged, so markup is
			// raised after the rebuild unless Case is itself -1.
			myActualItem = -1;
			DataWrapper<CssOpCmdProp> wrData = new DataWrapper<CssOpCmdProp>(myData);
			RefreshCssList(myData);
			ActualItem = wrData.Body.Case;
		}

		ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
		{
			// Button clicks reach OnBtnClick as "btnEdit" or "btnNew".
			return new SyneLin.WsLibCssClient.PGComboCssEditor(label, pgItem, PGComboCssEditor.ButtonFlag.Edit | PGComboCssEditor.ButtonFlag.New, OnBtnClick);
		}

		void RefreshList()
		{
			CssList = myCssList;
		}

		private void OnBtnClick(string arg)
		{
			DataWrapper<CssOpCmdProp> wrData = new DataWrapper<CssOpCmdProp>(myData);
			const string btnEdit = "btnEdit";
			const string btnNew = "btnNew";

			switch (arg)
			{
				case btnEdit:
					myContext.EditCrossSectionSetId(wrData.Body.Case,
						result =>
						{
							if (result)
							{
								int cnt = -1;
								Rec item;
								for (int i = 0; i < myCssList.Count; i++)
									if (myCssList[i].Id == wrData.Body.Case)
									{
										cnt = i;
										break;
									}
								// If the edited id is not in the list, cnt stays -1 and nothing
								// is replaced.
								if (cnt < 0)
									return;
								item = myCssList[cnt];
								// The name is re-read from the design service after the edit, and
								// the id is kept.
								myCssList[cnt] = new Rec()
								{
									Id = item.Id,
									Name = CssExtension.Get(myContext.EDRDDesignService.GetSettingCssSet(item.Id))
								};

								RefreshList();

								UpdateMarkup(MarkType.ExtendedProperty);
							}
						});
					break;

				case btnNew:
					{
						// Configuration data passes its current Case, together with false, to the
						// new-set call.
						if (wrData != null && wrData.Body.IsConfiguration)
							myContext.NewCrossSectionSetId(wrData.Body.Case, OnNewCssSet, false);
						else
							myContext.NewCrossSectionSetId(OnNewCssSet);
					}
					break;
				default:
					break;
			}
		}

		private void OnNewCssSet(int id)
		{
			// An id of 0 means no set was created, and nothing changes.
			if (id != 0)
			{
				DataWrapper<CssOpCmdProp> wrData = new DataWrapper<CssOpCmdProp>(myData);
				wrData.Body.Case = id;
				ActualItem = wrData.Body.Case;
				wrData.Save();
				var settingCssSet = myContext.EDRDDesignService.GetSettingCssSet(id);
				myCssList.Add(new Rec
				{
					Id = id,
					Name = CssExtension.Get(settingCssSet)
				});
				RefreshList();
				UpdateMarkup(MarkType.ExtendedProperty);
				// Notifies through the base item's stored callback, as UpdateUnknownParam does
				// with the callback it receives.
				myOnChangedData?.Invoke(myData);
			}
		}
	}
}
