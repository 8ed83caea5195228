using System;
using CI.Common;
using SyneLin.WsLibCssService;
using PrideZa.SMember.Wizard.WizardModel;
using PrideZa.SMember.Wizard.ViewModels;
using Prism.Commands;

namespace PrideZa.SMember.Wizard
{
	/// <summary>
	/// Editor of main member topology on the node
	/// </summary>
	public class NodeTopologyVM : NotifyPropertyChangedImpl
	{
		private NodeTopology myTopology;
		private WizardViewModel myParent;

		public NodeTopologyVM(NodeTopology topology, WizardViewModel parent)
		{
			myParent = parent;
			myTopology = topology;
			ExchangeCssCommand = new DelegateCommand<object>(OnExchangeCSS);
		}

		/// <summary>
		/// Flag if the node is the edge node or between first and last column
		/// </summary>
		public bool IsEdgeNode
		{
			// With no node selected, the node counts as an edge. Otherwise only the first or last
			// entry in Nodes is an edge.
			get
			{
				if (myParent.SelectedNode == null)
				{
					return true;
				}
				int num = myParent.Nodes.IndexOf(myParent.SelectedNode);
				if (num != 0)
				{
					return num == myParent.Nodes.Count - 1;
				}
				return true;
			}
		}

		/// <summary>
		/// Orientation of main member from column to the node
		/// </summary>
		public Direction MainMemberOrientation => myTopology.MainMemberOrientation;

		/// <summary>
		/// Designed beam
		/// </summary>
		public Direction BeamXDesign
		{
			get => myTopology.BeamXDesign;
			set
			{
				// Only this setter skips equal values. The others below always notify and redraw
				// the preview.
				if (myTopology.BeamXDesign != value)
				{
					myTopology.BeamXDesign = value;
					NotifyPropertyChanged(Page.UpdateDirectory(4553));
					myParent.UpdatePreview(false);
				}
			}
		}

		/// <summary>
		/// Designed beam
		/// </summary>
		public Direction BeamYDesign
		{
			get => myTopology.BeamYDesign;
			set
			{
				myTopology.BeamYDesign = value;
				NotifyPropertyChanged(Page.UpdateDirectory(4576));
				myParent.UpdatePreview(false);
			}
		}

		/// <summary>
		/// Designed column
		/// </summary>
		public Direction ColumnDesign
		{
			get => myTopology.ColumnDesign;
			set
			{
				myTopology.ColumnDesign = value;
				NotifyPropertyChanged(Page.UpdateDirectory(4599));
				myParent.UpdatePreview(false);
			}
		}

		/// <summary>
		/// CrossSection of designed member in the direction of X
		/// </summary>
		public CrossSectionData CrossSectionX
		{
			get => myTopology.CrossSectionX;
			set
			{
				myTopology.CrossSectionX = value;
				NotifyPropertyChanged(Page.UpdateDirectory(4624));
				myParent.UpdatePreview(false);
			}
		}

		/// <summary>
		/// CrossSection of designed member in the direction of Y
		/// </summary>
		public CrossSectionData CrossSectionY
		{
			get => myTopology.CrossSectionY;
			set
			{
				myTopology.CrossSectionY = value;
				NotifyPropertyChanged(Page.UpdateDirectory(4651));
				myParent.UpdatePreview(false);
			}
		}

		/// <summary>
		/// CrossSection of designed member in the direction of Z
		/// </summary>
		public CrossSectionData CrossSectionZ
		{
			get => myTopology.CrossSectionZ;
			set
			{
				myTopology.CrossSectionZ = value;
				NotifyPropertyChanged(Page.UpdateDirectory(4678));
				myParent.UpdatePreview(false);
			}
		}
		/// <summary>
		/// Command to exchange CSS of member in <see cref="MainMemberOrientation"/> direction 
		/// </summary>
		public DelegateCommand<object> ExchangeCssCommand { get; set; }

		private void OnExchangeCSS(object arg)
		{
			// The argument must be a boxed Direction. Only X, Y and Z change a cross-section;
			// other values do nothing once a section is picked.
			Direction cssDirect = (Direction)arg;
			SyneLin.Common.UnitsProvider unitsProvider = new SyneLin.Common.UnitsProvider();
			SyneLin.WsLibCssClient.CssTypeFilter filter = new SyneLin.WsLibCssClient.CssTypeFilter();
			// The filter is set to the default material value. The material data always comes from
			// the parent settings, whatever material is asked for.
			filter.MaterialFilter = default(SyneLin.WsLibCssService.MaterialType);
			CrossSectionPicker.SelectCss(filter, (SyneLin.WsLibCssService.MaterialType mtype) => myParent.Settings.Material.MprlData, null, unitsProvider.Units.Length, myParent.ProjectData, delegate (SyneLin.WsLibCssService.CrossSectionData css)
			{
				// Runs as a callback once a section is picked. It goes through the public setters,
				// so each choice notifies and refreshes the preview.
				switch (cssDirect)
				{
				case Direction.X:
					CrossSectionX = css;
					break;
				case Direction.Y:
					CrossSectionY = css;
					break;
				case Direction.Z:
					CrossSectionZ = css;
					break;
				}
			}, true);
		}
	}
}
