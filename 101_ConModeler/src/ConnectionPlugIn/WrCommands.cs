/*
 * Wrappers around persisted data that take part in change tracking: DesignSetupDataWr is a bare
 * wrapper, and OpCommandWr exposes a command's id, name, active flag and attached library data.
 * Setters write into myValue and call ChangedOn, and Commit saves pending changes inside a
 * recorder transaction unless one is already open. The editor properties find typed records inside
 * the command's data, and the anchoring lookup goes through one command factory shared by all
 * instances.
 */
using ConModeler.Report.HtmlReport;
using CI.ApplicationSettings.PreDesign;
using CI.ControlLibrary;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.Common.Prism;
using SyneLin.CSS.Common;
using SyneLin.MprlManager.Proxy;
using SyneLin.Controls.PropertyGrid;
using SyneLin.PropertyGrid.DataView;
using SyneLin.PropertyGrid.Publising;
using SyneLin.WsBasicTypes;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;
using SyneLin.WsLibCssClient.Proxy;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionChecks;
using PrideZa.SolutionProposer.VmServices;
using PrideZa.Data;
using PrideZa.Plugin.Mapping;
using Prism;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using SyneLin.Connections.IO;
using ConModeler.ConnectionPlugIn.AnchorLayouting;
using Unity;


namespace ConModeler.ConnectionPlugIn
{
	#region Wrapper implementation--------------------------

	public class DesignSetupDataWr : UrClientComplex<DesignSetupData>
	{

		public DesignSetupDataWr() : base(UrClientType.None)
		{

		}
	}


	//--------------------------------------------------------
	public class OpCommandWr : DiWrapper<OpCommandData>
	{
		/// <summary>
		/// Static, so GetFakeCommandFactory creates one factory on first use and every OpCommandWr
		/// reuses it.
		/// </summary>
		private static LibCommandFactory fakeCommandFactory;

		[InjectionConstructor]
		public OpCommandWr(IUnityContainer unity) : base(unity) { }

		public Guid CommandId
		{
			get { return myValue.CommandId; }
			// Setting the id also clears Data, so a command never keeps data attached to a
			// previously selected id.
			set
			{
				myValue.CommandId = value;
				myValue.Data = null;
				ChangedOn();
			}
		}

		public string Name
		{
			get { return myValue.Name; }
			set { myValue.Name = value; ChangedOn(); }
		}

		public bool IsActive
		{
			get { return myValue.IsActive; }
			set { myValue.IsActive = value; ChangedOn(); }
		}

		public LibItemData Data
		{
			// Hands out a clone, so edits to the returned object reach the stored data only when
			// it is assigned back through the setter.
			get { return myValue.Data != null ? myValue.Data.Clone() : null; }
			set
			{
				// When both the stored and the new value are null, nothing changes and no change
				// is raised; otherwise a clone of the new value is stored.
				if (myValue.Data != value)
				{
					if (value != null)
					{
						myValue.Data = value.Clone();
					}
					else
					{
						myValue.Data = null;
					}
					ChangedOn();
				}
			}
		}

		public override int GetID(OpCommandData from)
		{
			return from.Id;
		}

		public override void SetID(OpCommandData to, int id)
		{
			to.Id = id;
		}


		protected override void ClearTempData()
		{
		}

		public override void Copy(OpCommandData from, OpCommandData to)
		{
			OpCommandData.Copy(from, to);
		}

		internal void OnUpdate(LibItemData newData)
		{
			Data = newData;
			Commit();
		}

		public void Commit()
		{
			if (!IsChanged)
			{
				return;
			}

			IWrDataRecorder transaction = Context.Resolve<IWrDataRecorder>();
			// An already open transaction makes Commit return without opening a second one or
			// saving.
			if (transaction.IsOpened)
			{
				return;
			}

			// The transaction is opened first so that CanUpdate runs inside it, and Save(true) is
			// called only after that.
			var trans = TaskTable.TransactionID(TaskIdent.WrAccess, "Edit");

			transaction?.Open(trans);
			CanUpdate();
			transaction?.Save(true);
		}

		/*-----------------------------------------------------------------------*/
		public bool IsPlateEditor
		{
			get
			{
				if (myValue.Data == null)
				{
					return false;
				}

				// Returns true at the first record whose Type is either editor type; data with no
				// records gives false.
				foreach (DataRec rec in myValue.Data.Data.Values)
				{
					if (rec.Type == "PlateEditorData" ||
						rec.Type == "AnchoringEditorData2")
					{
						return true;
					}
				}

				return false;
			}
		}

		/*-----------------------------------------------------------------------*/
		public DataRec PlateEditorProperty
		{
			get
			{
				if (myValue.Data == null)
				{
					return null;
				}

				foreach (DataRec rec in myValue.Data.Data.Values)
				{
					if (rec.Type == "PlateEditorData")
					{
						// Returns a new DataRec built from the first PlateEditorData record rather
						// than the stored one, or null when there is none.
						return new DataRec(rec);
					}
				}
				return null;
			}

			set
			{
				// Only replaces an existing record with the same Id and stores the given instance
				// itself; an unknown Id is ignored and raises no change.
				if (myValue.Data != null && myValue.Data.Data.ContainsKey(value.Id))
				{
					myValue.Data.Data[value.Id] = value;
					ChangedOn();
				}
			}
		}

		public DataRec AnchoringEditorProperty
		{
			get
			{
	
				IEnumerable<DataRec> records = GetFakeCommandFactory().CreateType(CommandId).AnchoringEditorData(myValue.Data);
				// A null sequence gives null, but an empty one makes First throw
				// InvalidOperationException.
				return records?.First();
			}

			set
			{
				// Same replace-only rule as PlateEditorProperty: an unknown Id is ignored.
				if (myValue.Data != null && myValue.Data.Data.ContainsKey(value.Id))
				{
					myValue.Data.Data[value.Id] = value;
					ChangedOn();
				}
			}
		}


		private static LibCommandFactory GetFakeCommandFactory()
		{
			if (fakeCommandFactory == null)
			{
				// LibCommandFactory returns commands which works with model
				// AnchoringLayoutingModel is connection independent.
				// LibCommandFactory needs IConnectionEditorContextProvider only
				// Calling LibCommandFactory.CreateType().AnchoringEditorData wouldn't use model
				var container = new UnityContainer()
					.RegisterInstance<IConnectionEditorContextProvider>(new SelfConnectionEditorContextProvider(null, null, default(PreferredRounding)));

				fakeCommandFactory = new LibCommandFactory(container, null);
			}
			return fakeCommandFactory;
		}


	}
	#endregion Wrapper implementation-------------------------
}
