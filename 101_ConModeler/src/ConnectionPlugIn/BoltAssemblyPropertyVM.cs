/*
 * Property-grid item that lets the user pick a bolt assembly for one data record from a combo box,
 * and edit or add assemblies through the combo's buttons. The selected assembly id is read from
 * the record through a DataWrapper, mirrored in myActualItem, and matched against myList, a
 * snapshot of id and name pairs that RefreshList rebuilds from the connection context.
 * ParseUnknownParam gives the grid the matching Rec, and UpdateUnknownParam writes a chosen Rec's
 * id back into the record and reports the change. The Edit button changes an assembly through a
 * dialog and writes it back on confirmation, while the Add button chains callbacks that add a
 * fastener's bolt grade, then the assembly, then select it.
 */
using SyneLin.Controls;
using SyneLin.Controls.PropertyGrid;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsLibCssClient;
using ConModeler.Properties;
using System.Collections.Generic;
using PrideZa.Diagnostics;
using System.Linq;
using SyneLin.WsLibCssService;
using Unity;
using System;

namespace ConModeler.ConnectionPlugIn
{
	public class BoltAssemblyPropertyVM : WsLibPropertyItem, IPropertyGridEditorService
	{
		/// <summary>
		/// Logger for the button click events, debug traces and errors raised by the custom editor.
		/// </summary>
		IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("con.gui.boltassemblypropertyvm");

		/// <summary>
		/// Connection context that supplies the assembly list, materials and data access;
		/// RefreshList reads it from construction on, so it has to be non-null.
		/// </summary>
		IConnectionEditorWr myContext;
		IUnityContainer myContainer;

		/// <summary>
		/// The context is stored before RefreshList runs because RefreshList reads the assembly
		/// list from it; swapping those lines would read a null field.
		/// </summary>
		public BoltAssemblyPropertyVM(DefineRec def, DataRec data, string category, Action<DataRec> onChanged, IConnectionEditorWr context, IUnityContainer container)
			: base(def, data, category, null, onChanged)
		{
			DataWrapper<BoltAssemblyOpCmdProp> wr = new DataWrapper<BoltAssemblyOpCmdProp>(data);
			ActualItem = wr.Value.Id;
			myContext = context;
			myContainer = container;
			RefreshList();
		}

		List<Rec> myList;
		public List<Rec> List
		{
			set
			{
				// A copy is made only when a different list reference arrives, so later changes to
				// the caller's list do not reach myList; ArrayItems is rebuilt and announced every
				// time, even for the same reference.
				if (myList != value) myList = new List<Rec>(value);
				ArrayItems = new List<object>(myList);
				OnPropertyChanged("ArrayItems");
			}
		}

		int myActualItem;
		public int ActualItem
		{
			set
			{
				// Value is raised only when the id really changes, so setting the same id twice
				// causes no extra refresh.
				if (myActualItem == value) return;
				myActualItem = value;
				OnPropertyChanged("Value");
			}
		}

		public override void UpdateData(DataRec newData)
		{
			DataWrapper<BoltAssemblyOpCmdProp> wr = new DataWrapper<BoltAssemblyOpCmdProp>(newData);
			// The selected id is taken from the new record before the base class handles it, which
			// keeps myActualItem in step with the record.
			ActualItem = wr.Value.Id;

			base.UpdateData(newData);
		}
		public override object ParseUnknownParam(DataRec data, IUnitData unit)
		{
			// Returns the Rec whose id is the current selection; if none matches, the first entry
			// is returned, and null when the list is empty. Example: with ids 3 and 5 and
			// selection 7, the Rec with id 3 comes back while the stored selection stays 7.
			Rec rec = myList.FirstOrDefault(o => o.Id == myActualItem);
			if (rec == null)
			{
				if (myList.Any()) rec = myList.First();
			}
			return rec;
		}
		public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
		{
			// A null choice is refused and nothing is written; any other value has to be a Rec, or
			// the cast below throws.
			if (value == null) return false;

			DataWrapper<BoltAssemblyOpCmdProp> wr = new DataWrapper<BoltAssemblyOpCmdProp>(data);
			wr.Value.Id = ((Rec)value).Id;
			ActualItem = wr.Value.Id;
			// The wrapper is updated before any notification, so listeners run only after the new
			// id has been written.
			wr.UpdateData();
			
			// Raised even when ActualItem already held this id and its setter stayed silent.
			OnPropertyChanged("Value");
			if (onChangedData != null) onChangedData.Invoke(data);
			
			return true;
		}
		public override Type PropertyTypeUnknownParam(DefineRec def)
		{
			return typeof(UserDefinedCombo);
		}

		public class Rec
		{
			public int Id
			{ get; set; }
			public string Name
			{ get; set; }

			/// <summary>
			/// Lists of plain objects such as the ArrayItems entries show this text in WPF. The Rec
			/// built by the Add path carries only an Id, so its Name is null.
			/// </summary>
			public override string ToString()
			{
				return this.Name;
			}
		}

		#region IPropertyGridEditorService

		/// <summary>
		/// Builds the combo editor with buttons on the left. The lambda receives the pressed
		/// button's name and acts only on Edit and Add. Any exception from either path is logged
		/// and shown as an error message, so it does not escape the handler.
		/// </summary>
		ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
		{
			return new PGComboCssEditor(label, pgItem, PGComboCssEditor.ButtonFlag.Left, (arg) =>
			{
				try
				{
					switch (arg)
					{
						case "Edit":  // Bolt Assembly edit button
							{
								ideaLogger.LogEventInformation(new NavigationClickEvent("Edit Bolt Assembly", "button"));

								if (myContext == null)
								{
									ideaLogger.LogWarning("BoltAssemblyPropertyVM: myContext is null");
								}

								// The id comes from the bound record, not from myActualItem, so
								// the dialog works on what the record currently holds.
								var baId = new DataWrapper<BoltAssemblyOpCmdProp>(myData).Value.Id;

								// The dialog works on cp, and the model is changed only later,
								// through ChangeBoltAssembly, after the user confirms.
								var cp = myContext.BoltAssembly.CloneAt(baId);

								BoltAssemblyDataVM vm = new BoltAssemblyDataVM(myContainer);
								vm.Initialize(cp);
								vm.SetUserEdit();

								// Material choices for the dialog come from the context; the
								// lookup maps a material type to the IdMprl of the first context
								// material of that type, or to null when there is none.
								vm.LibItem.DbList = BoltAssemblyDataVM.PrepareDbMaterial(myContext.Materials, (type) =>
								 {
									 var mat = myContext.Materials.List.FirstOrDefault(o => o.MatType == type);

									 if (mat == null)
									 {
										 return null;
									 }

									 return mat.IdMprl;
								 });

								WsLibItemPropertyDialog ip = new WsLibItemPropertyDialog(vm.LibItem, (Nullable<bool> b) =>
								{
									// Result
									if (b.HasValue && b.Value)
									{
										// Only a confirmed dialog with real changes writes back.
										// The assembly's MprlId is flagged as user-edited and the
										// assembly is replaced in the context under the same id.
										// The list is then rebuilt so renamed entries show, and
										// Value is raised.
										if (cp.IsChanged)
										{
											// get and keep changed Bolt assembly setting in data container
											(cp.Value as BoltAssemblyData).MprlId.UserEdit = true;
											myContext.ChangeBoltAssembly(baId, cp.Value as BoltAssemblyData);

											// refresh inner items list in ComboboxCss
											RefreshList();
											// update main property VM
											OnPropertyChanged("Value");
										}
									}
								});
								ip.Width = 400;
								ip.Title = Resource.BaTitle;
								ip.ShowDialog();
								break;
							}
						case "Add":  // Bolt Assembly add button
							{
								ideaLogger.LogEventInformation(new NavigationClickEvent("Add Bolt Assembly", "button"));

								if (myContext == null)
								{
									ideaLogger.LogWarning("BoltAssemblyPropertyVM: myContext is null");
								}

								var actualvalue = new DataWrapper<BoltAssemblyOpCmdProp>(myData).Value.Id;

								// The fastener picker starts from the current assembly's MprlId.
								// Its callback gets the chosen fastener id, and when that is null
								// nothing is added.
								MprlNavigator.FastenerTypeDialog(myContext.BoltAssembly.GetAt(actualvalue).MprlId, (id) =>
								{
									void addBoltAssembly(BoltAssemblyData dt)
									{
										if (id != null)
										{
											// prepare wr for bolt Assembly

											ideaLogger.LogDebug("BoltAssemblyPropertyVM: add selected bolt assebly into model");

											// The fetched data is wrapped and added to the
											// context, which returns the new id. The list is
											// rebuilt so that id is present for ParseUnknownParam,
											// and then the assembly is selected through
											// UpdateUnknownParam, so the record and listeners
											// update as they would for a user choice.
											var wr = new BoltAssemblyDataWr(myContainer);
											wr.Initialize(dt);

											// add clone to the model container
											int newId = myContext.AddBoltAssembly(wr);

											// refresh list ui in the property
											RefreshList();
											UpdateUnknownParam(new Rec { Id = newId }, myData, myUnit, myOnChangedData);
										}
									}

									if (id != null)
									{
										ideaLogger.LogDebug("BoltAssemblyPropertyVM: fastener " + id.Name + " selected");

										// The steps are chained: the fastener's bolt grade is
										// extracted and added to the context materials, and only
										// then is the assembly data fetched and added, so the
										// grade is already in the model when the assembly arrives.
										Action<MaterialMprlData> addBoltGrade = (bgrade) =>
										{

											ideaLogger.LogDebug("BoltAssemblyPropertyVM: add bolt grade " + bgrade?.Name);

											myContext.AddMaterial(bgrade, true);

											// new bolt assembly is added
											myContext.Dal.GetBoltAssemblyData(id, addBoltAssembly);

										};

										// extract original bolt grade MprlDAta for material
										myContext.Dal.ExtractMaterialMprlData(id, addBoltGrade);
									}
								}, false);
								break;
							}

						default:
							break;
					}

				}
				catch (Exception ex)
				{
					ideaLogger.LogError($"Handling of the Bolt Assembly button {arg} failed", ex);
					MessageDialog.Error(Resource.OperationFailed);
				}
			});

		}

		#endregion

		private void RefreshList()
		{
            // Rebuilds the id and name snapshot from the context's assembly list; it has to run
            // after any add or change there, or the combo and ParseUnknownParam see stale entries.
            List<Rec> list = new List<Rec>();
            foreach(var item in myContext.BoltAssembly.List)
            {
                list.Add(new Rec { Id = item.Id, Name = item.Name });
            }
            List = list;
		}
	}
}
