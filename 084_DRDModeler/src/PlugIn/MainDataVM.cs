using System;
using System.Linq;
using SyneLin.Common.PlugIn;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsBase;
using SyneLin.WsBase.PropertyGrid;
using SyneLin.WsLib;
using Unity;
using DRDModeler.Data;
using DRDModeler.DRDPlugIn;

namespace DRDModeler.PlugIn
{
	public class MainDataVM : DiViewModelPG<MainDataWr>
	{
		[InjectionConstructor]
		public MainDataVM(IUnityContainer container)
			: base(container)
		{ }

		protected override void InitializeProperty()
		{
			PGCategory category = new PGCategory(OutlineTree.QuotePlugin(17236));
			category.DisplayName = StringsPG.sv0_MainData;
			category.Description = "";
			myPGCollection.AddItem(category);

			PGItem descriptionItem = new PGItem(OutlineTree.QuotePlugin(3683), this);
			descriptionItem.CategoryName = OutlineTree.QuotePlugin(17236);
			descriptionItem.DisplayName = StringsPG.sv1_Description;
			descriptionItem.Description = null;
			myPGCollection.AddItem(descriptionItem);

			// Справочные данные по сечению
			IMainEditorVM mainEditorVM = container.Resolve<IMainEditorVM>();
			// The cast assumes the resolved editor derives from VMController<MainDataContract,
			// MainPresenterSetupWr>. Any other implementation makes the as-cast null before
			// Presenter is read.
			var memberDataColl = (mainEditorVM as VMController<MainDataContract, MainPresenterSetupWr>).Presenter.GetMembersData();

			// Without loaded member data the picker row is left out entirely. The grid then holds
			// only the category, description and report editor.
			if (memberDataColl != null)
			{
				DefineRec memberDataDefine = new DefineRec();
				memberDataDefine.Name = StringsPG.sv4_MemberData;
				memberDataDefine.Description = StringsPG.sv4_MemberData_Help;
				memberDataDefine.TypeName = typeof(MemberDataData).FullName;
				memberDataDefine.DataType = typeof(MemberDataData);

				DataRec memberDataRec = new DataRec();
				memberDataRec.Id = 1;
				memberDataRec.TypeName = memberDataDefine.TypeName;
				var memberDataSaver = new DataWrapper<MemberDataData>(memberDataRec);

				// Получение загруженных данных по сечениям.
				var memberData = memberDataColl.Any(m => m.Value.Member == ActiveMember)? memberDataColl.FirstOrDefault(m => m.Value.Member == ActiveMember).Value: memberDataColl.FirstOrDefault().Value;
				// Saving after InitializeData writes the chosen data into memberDataRec, and the
				// property item is then built from that record.
				memberDataSaver.InitializeData(memberData);
				memberDataSaver.Save();

				// MemberDataChanged is passed as the callback, so edits in this row flow back to
				// the node and to the main editor.
				MemberDataPropertyVM memberDataPropVm = new MemberDataPropertyVM(
					memberDataDefine,
					memberDataSaver.Rec,
					OutlineTree.QuotePlugin(17236),
					this.MemberDataChanged,
					mainEditorVM,
					container);
				myPGCollection.AddItem(memberDataPropVm);
			}

			// The same id goes on both the define and the data record, and DefineId links the
			// record back to its define.
			int id = 6;
			DefineRec reportDefine = new DefineRec();
			reportDefine.Id = id;
			reportDefine.Name = StringsPG.sv2_Report;
			reportDefine.Description = StringsPG.sv2_Report_Help;
			reportDefine.Type = TypeValue.Object;
			reportDefine.DataType = typeof(ObjectParam);

			DataRec reportRec = new DataRec();
			reportRec.Id = id;
			reportRec.DefineId = reportDefine.Id;
			DataWrapper<ObjectParam> reportWrapper = ObjectParam.GetWrapper(reportRec);
			// The editor starts from the node's current commentary. Later edits come back only
			// through OnReportTextChanged.
			reportWrapper.Data.Text = Node.Data.ReportCommentary;
			reportWrapper.Save();

			var reportEditor = new HtmlEditorPropertyItem(
				reportDefine,
				reportWrapper.Rec,
				OutlineTree.QuotePlugin(17236),
				Node.Project,
				OnReportTextChanged
				);
			myPGCollection.AddItem(reportEditor);
		}

		/// <summary>
		/// Reads the edited text out of the record and stores it on the node. The node is then
		/// asked to refresh, so dependent views pick up the new commentary.
		/// </summary>
		private void OnReportTextChanged(DataRec obj)
		{
			DataWrapper<ObjectParam> wr = ObjectParam.GetWrapper(obj);
			Node.ReportCommentary = wr.Data.Text;
			Node.RequestRefresh();
		}

		/// <summary>
		/// Only the first MemberDataPropertyVM in the collection is re-pointed at the active
		/// member. Watched properties are refreshed afterwards in every case.
		/// </summary>
		public override void Refresh()
		{
			// Обновить зависимые поля
			var propsToBeReload = myPGCollection.Where(p => (p as MemberDataPropertyVM) != null).FirstOrDefault() as MemberDataPropertyVM;
			if (propsToBeReload != null)
			{
				propsToBeReload.SetItemsSource(ActiveMember);
			}

			this.RefreshPropertiesWatched();
		}

		/// <summary>
		/// The node is updated first, then the main editor is asked to refresh with the same data,
		/// so it never sees the old value.
		/// </summary>
		private void MemberDataChanged(DataRec newValue)
		{
			SetMemberData(newValue.Data);
			container.Resolve<IMainEditorVM>().RequestRefresh(newValue.Data);
		}

		protected override void ChangeVisibility()
		{
		}

		#region  CProperty

		/// <summary>
		/// Each setter below follows one pattern. Equal values are ignored, so no refresh or change
		/// notification fires when nothing changed.
		/// </summary>
		public string Name
		{
			get { return Node.Name; }
			set
			{
				if (!string.Equals(Node.Name, value))
				{
					Node.Name = value;
					Node.RequestRefresh();
					OnPropertyChanged(OutlineTree.QuotePlugin(8074));
				}
			}
		}

		public override string ToString()
		{
			return Name;
		}

		public string Description
		{
			get { return Node.Description; }
			set
			{
				if (!string.Equals(Node.Description, value))
				{
					Node.Description = value;
					Node.RequestRefresh();
					OnPropertyChanged(OutlineTree.QuotePlugin(3683));
				}
			}
		}

		public string Author
		{
			get { return Node.MemberAuthor; }
			set
			{
				if (!string.Equals(Node.MemberAuthor, value))
				{
					Node.MemberAuthor = value;
					Node.RequestRefresh();
					OnPropertyChanged(OutlineTree.QuotePlugin(1349));
				}
			}
		}

		public bool ReportON
		{
			get { return Node.ReportON; }
			set
			{
				if (Node.ReportON != value)
				{
					Node.ReportON = value;
					Node.RequestRefresh();
					OnPropertyChanged(OutlineTree.QuotePlugin(17243));
				}
			}
		}

		public string ReportCommentary
		{
			get
			{
				return Node.ReportCommentary;
			}
			set
			{
				if (!string.Equals(Node.ReportCommentary, value))
				{
					Node.ReportCommentary = value;
					Node.RequestRefresh();
					OnPropertyChanged(OutlineTree.QuotePlugin(17260));
				}
			}
		}

		public bool IsCalculated
		{
			get { return Node.IsCalculated; }
			set
			{
				if (Node.IsCalculated != value)
				{
					Node.IsCalculated = value;
					Node.RequestRefresh();
					OnPropertyChanged(OutlineTree.QuotePlugin(17293));
				}
			}
		}

		public bool NotAppliedAllLoad
		{
			get
			{
				return Node.NotAppliedAllLoad;
			}
			set
			{
				if (Node.NotAppliedAllLoad != value)
				{
					Node.NotAppliedAllLoad = value;
					Node.RequestRefresh();
					OnPropertyChanged(OutlineTree.QuotePlugin(17318));
				}
			}
		}

		public double CheckValue
		{
			get { return Node.CheckValue; }
			set
			{
				// Exact double comparison: any bit-level difference counts as a change and
				// triggers a refresh.
				if (Node.CheckValue != value)
				{
					Node.CheckValue = value;
					Node.RequestRefresh();
					OnPropertyChanged(OutlineTree.QuotePlugin(17353));
				}
			}
		}

		public double LimitCheckValue
		{
			get { return Node.LimitCheckValue; }
			set
			{
				if (Node.LimitCheckValue != value)
				{
					Node.LimitCheckValue = value;
					Node.RequestRefresh();
					OnPropertyChanged(OutlineTree.QuotePlugin(17374));
				}
			}
		}

		/// <summary>
		/// Exposed as MemberDataId but backed by the node's CalcSetID.
		/// </summary>
		public int MemberDataId
		{
			get
			{
				return Node.CalcSetID;
			}
			set
			{
				if (Node.CalcSetID != value)
				{
					Node.CalcSetID = value;
					Node.RequestRefresh();
					OnPropertyChanged(OutlineTree.QuotePlugin(17405));
				}
			}
		}

		/// <summary>
		/// Always null, so no picture is ever shown for this item.
		/// </summary>
		public System.Windows.Media.Imaging.BitmapImage Picture
		{
			get
			{
				return null;
			}
		}

		#endregion
	}


}
