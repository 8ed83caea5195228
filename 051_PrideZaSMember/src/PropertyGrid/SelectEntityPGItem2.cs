/*
 * Backs one property-grid row whose value is a script expression string held in OwnerObject,
 * letting the user pick a part either from records built for the member or from records for the
 * member's first connected beam. The constructor chooses the active part-type filter, finds the
 * member by its DmId and builds a script engine over the project structure. ActualItem evaluates
 * the stored expression to show the current part and, when set, writes a new "PartRef_SelectPlate"
 * or "PartRef_SelectMember" expression back. ArrayItems holds the candidate records; it is built
 * lazily on first read and rebuilt by RefreshParts whenever PartTypeFilter changes. CreateEditor
 * supplies the part-type selection editor bound to this item.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin.ConnectionBuilder;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using SyneLin.Controls.PropertyGrid;
using PrideZa.SMember.Views.PropertyGrid;
using PrideZa.SMemberStore.States;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Prism.Commands;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.Common.Commands;

namespace PrideZa.SMember.PropertyGrid
{
	internal class SelectEntityPGItem2 : PGItem, IPropertyGridEditorService, IPropertyGridItem, System.ComponentModel.INotifyPropertyChanged
	{

		private RequiredPartTypeDescritionArray myPartTypeLst;
		private RequiredPartType selectedFilter;
		private readonly PrideZa.SMemberStore.States.SMemberState myState;
		private ConnectionScriptEngine scriptEngine;
		/// <summary>
		/// Cache of candidate records; it stays null until ArrayItems is first read, and
		/// RefreshParts or the setter later replace it as a whole.
		/// </summary>
		private IList<object> arrayItems;
		private readonly IConnectionCmdData mod;

		private IMemberInSubstructureModel selMem;
		private CommandStatus lastCommandStatus = CommandStatus.Invalid;

		public SelectEntityPGItem2(string propertyName, object parent, PrideZa.SMemberStore.States.SMemberState state, RequiredPartTypeDescritionArray filter, int dmId, IConnectionCmdData mod) : base(propertyName, parent)
		{
			myPartTypeLst = filter;
			// With two or more filter entries, an existing member expression selects the second
			// entry and anything else selects the first; with one entry that entry is used, so the
			// array needs at least one entry.
			if (filter.ToArray().Length > 1)
			{
				string owner = OwnerObject as string;
				bool isMember = owner != null && owner.StartsWith("PartRef_SelectMember");
				if (isMember)
				{
					this.selectedFilter = (RequiredPartType)filter.ToArray()[1];
				}
				else
				{
					this.selectedFilter = (RequiredPartType)filter.ToArray()[0];
				}
			}
			else
			{
				this.selectedFilter = (RequiredPartType)filter.ToArray()[0];
			}
			myState = state;

			// The script engine and every later part lookup work through selMem, so dmId is
			// expected to match a member of the structure.
			selMem = (state.SMember as ISteelStructureModel).Members.Values.FirstOrDefault(m => m.Member.DmId == dmId);

			IMaterialFactory materialFactory = state.ProjectData.Model.Structure.GetLibraries(null, null).MaterialFactory;
			ConnInSubStructContext context = new ConnInSubStructContext(null, state.ProjectData.Model.Structure, materialFactory);
			scriptEngine = new ConnectionScriptEngine(context, this.selMem);

			this.mod = mod;
		}

		public object ActualItem
		{
			get
			{
				// The stored expression is evaluated again on each read and nothing is cached, so
				// the result follows changes to OwnerObject at once.
				object val = this.scriptEngine.RunScript(Convert.ToString(OwnerObject));
				if (val == null)
					return null;

				IPlate plate = val as IPlate;
				if (this.PartTypeFilter == RequiredPartType.Plate)
				{
					return new PartLabel((uint)plate.DmPartId, (uint)plate.DmId);
				}
				else
				{
					// Beam parts are labelled by the first connected beam's part id and the
					// plate's position in that beam's plate list; for example, the third plate
					// gives index 2, and IndexOf yields -1 when the plate is not in the list.
					KeyValuePair<int, IConnectedBeam> pair = this.selMem.ConnectedBeams.First();
					IConnectedBeam beam = pair.Value;
					return new PartLabel(beam.DmPartId, beam.Plates.Values.ToList().IndexOf(plate));
				}
			}
			set
			{
				if (value == null)
				{
					// Clearing the value falls back to the first candidate record; with no
					// candidates the setter returns without changing OwnerObject or raising a
					// notification.
					FilterSelectOpCmdProp.Rec im = this.ArrayItems.FirstOrDefault() as FilterSelectOpCmdProp.Rec;
					if (im != null)
					{
						if (this.PartTypeFilter == RequiredPartType.Plate)
						{
							OwnerObject = string.Format("PartRef_SelectPlate.{0}", im.PartRef);
						}
						else
						{
							KeyValuePair<int, IConnectedBeam> pair = this.selMem.ConnectedBeams.First();
							IConnectedBeam beam = pair.Value;
							OwnerObject = string.Format("PartRef_SelectMember.{0}_{1}", beam.DmId, im.PartIndex);
						}
					}
					else
					{
						return;
					}
				}
				else
				{
					FilterSelectOpCmdProp.Rec im = value as FilterSelectOpCmdProp.Rec;
					if (im != null)
					{
						if (this.PartTypeFilter == RequiredPartType.Plate)
						{
							string prop = string.Format("PartRef_SelectPlate.{0}", im.PartRef);
							// An unchanged expression returns early, so no redundant ActualItem
							// notification is raised.
							if ((OwnerObject as string) == prop)
							{
								return;
							}
							OwnerObject = prop;
						}
						else
						{
							int dmIdBeam = 0;
							int partIndex = 0;
							// The part reference is split into a beam id and a part index, and
							// both go into the member expression.
							FilterSelectOpCmdProp.Explode(im.PartRef, ref dmIdBeam, ref partIndex);
							string prop = string.Format("PartRef_SelectMember.{0}_{1}", dmIdBeam, partIndex);
							if ((OwnerObject as string) == prop)
							{
								return;
							}
							OwnerObject = prop;
						}
					}
				}
				// Reached after a new expression is stored, and also when value is not a record,
				// in which case OwnerObject is left as it was.
				this.RaisePropertyChanged("ActualItem");
			}
		}

		public IList<object> ArrayItems
		{
			get
			{
				// Built on first read from the current filter; later filter changes go through
				// RefreshParts, which replaces the list.
				if (this.arrayItems == null)
				{
					this.arrayItems = new List<object>();

					FilterSelectOpCmdProp cmdProp;
					if (this.PartTypeFilter == RequiredPartType.Plate)
					{
						cmdProp = new FilterSelectOpCmdProp(this.selMem, this.mod);
						this.arrayItems = FilterSelectOpCmdProp.GetRecsList(cmdProp).ToList<object>();
					}
					else
					{
						// For beam parts, the first connected beam is fetched through a
						// SelectEntity.Pl script using its DmId, and the records are built from
						// that beam.
						cmdProp = new FilterSelectOpCmdProp(this.scriptEngine.RunScript(string.Format("SelectEntity.Pl.{0}", this.selMem.ConnectedBeams.First().Value.DmId)) as IConnectedBeam, true);
						this.arrayItems = FilterSelectOpCmdProp.GetRecsList(cmdProp).ToList<object>();
					}
				}
				return this.arrayItems;
			}

			set
			{
				this.arrayItems = value;
				this.RaisePropertyChanged("ArrayItems");
			}
		}

		public RequiredPartTypeDescrition[] PartTypeLst
		{
			get
			{
				return myPartTypeLst.ToArray();
			}
		}
		
		public RequiredPartType PartTypeFilter
		{
			get
			{
				return selectedFilter;
			}
			set
			{
				selectedFilter = value;
				this.RaisePropertyChanged("PartTypeFilter");
				// Changing the filter rebuilds the candidate list, because plate records and
				// beam-part records come from different sources.
				this.RefreshParts();
			}
		}

		private void RefreshParts()
		{
			IList<object> items = new List<object>();
			if (this.PartTypeFilter == RequiredPartType.Plate)
			{
				FilterSelectOpCmdProp cmdProp = new FilterSelectOpCmdProp(this.selMem, this.mod);
				items = FilterSelectOpCmdProp.GetRecsList(cmdProp).ToList<object>();
			}
			else
			{
				IConnectedBeam source = this.selMem.ConnectedBeams.First().Value;
				string beamCmd = string.Format("SelectEntity.Pl.{0}", source.DmId);

				FilterSelectOpCmdProp cmdProp = new FilterSelectOpCmdProp(this.scriptEngine.RunScript(beamCmd) as IConnectedBeam, true);
				items = FilterSelectOpCmdProp.GetRecsList(cmdProp).ToList<object>();
			}

			this.ArrayItems = (items);
			// ActualItem is raised as well, so bound editors re-read the selection, which is now
			// evaluated under the new filter.
			this.RaisePropertyChanged("ActualItem");

		}


		public ICommand Select
		{
			get;
			private set;
		}

		public bool IsHeader
		{
			get; set;
		} = false;

		private void OnCommandAction(CommandActionEventArg obj)
		{
			// The last status is stored and, when a Select command exists, its CanExecute is
			// queried again so the UI reflects the new status.
			lastCommandStatus = obj.Args;
			if (this.Select != null)
			{
				((this.Select) as DelegateCommand<object>).RaiseCanExecuteChanged();
			}
		}

		public ValueEditorBase CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
		{
			// A new editor is created on each call and bound to the given item, and the resolver
			// then wraps it together with the label.
			PartTypeSelectionPGEditor2 partTypePGEditor = new PartTypeSelectionPGEditor2();
			partTypePGEditor.BindWith(pgItem);
			return PartTypeSelectionPGEditorResolver.CreateControl(label, pgItem, partTypePGEditor, double.NaN, 100d);
		}
	}
}
