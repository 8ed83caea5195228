/*
 * Edits the beams connected to one node by wrapping each ConnectedBeam of the NodeTopology in a
 * ConnectedBeamVM. The add and delete commands change both the topology's list and the bound
 * collection, so the two stay matched. New beams take consecutive ids from a counter the caller
 * seeds, and adding refreshes the parent wizard's preview.
 */
using System.Collections.ObjectModel;
using CI.Common;
using PrideZa.SMember.Wizard.WizardModel;
using PrideZa.SMember.Wizard.ViewModels;
using Prism.Commands;

namespace PrideZa.SMember.Wizard
{
	public class NodeTopologyEditorVM : NotifyPropertyChangedImpl
	{
		private NodeTopology myTopology;
		private ObservableCollection<ConnectedBeamVM> myConBeamsLst;
		private WizardViewModel myParent;

		/// <summary>
		/// The constructor always replaces this default with maxBeamID.
		/// </summary>
		private int myMaxBeamID = 1;

		public NodeTopologyEditorVM(NodeTopology topology, int maxBeamID, WizardViewModel parent)
		{
			myParent = parent;
			myTopology = topology;
			AddConnectedBeamCommand = new DelegateCommand<object>(OnAddConnectedMember);
			DeleteCommand = new DelegateCommand<ConnectedBeamVM>(OnDeleteConnectedBeam);

			myMaxBeamID = maxBeamID;

			Initialize();
		}

		private void Initialize()
		{
			// The collection is built once, so later direct changes to myTopology.ConnectedBeams
			// do not appear in it.
			myConBeamsLst = new ObservableCollection<ConnectedBeamVM>(myTopology.ConnectedBeams.ConvertAll(cb => new ConnectedBeamVM(cb)));
		}

		/// <summary>
		/// Command to add a new connected beam
		/// </summary>
		public DelegateCommand<object> AddConnectedBeamCommand { get; set; }

		/// <summary>
		/// Command to delete a connected beam
		/// </summary>
		public DelegateCommand<ConnectedBeamVM> DeleteCommand { get; private set; }

		/// <summary>
		/// Collection of connected beams
		/// </summary>
		public ObservableCollection<ConnectedBeamVM> ConnectedBeams => myConBeamsLst;

		/// <summary>
		/// OnDeleteConnectedBeam command method
		/// </summary>
		/// <param name="conBeam"></param>
		public void OnDeleteConnectedBeam(ConnectedBeamVM conBeam)
		{
			myTopology.ConnectedBeams.Remove(conBeam.Beam);
			ConnectedBeams.Remove(conBeam);
			NotifyPropertyChanged(Page.UpdateDirectory(4339));
		}

		private void OnAddConnectedMember(object arg)
		{
			// arg must be a boxed Direction, or the cast throws InvalidCastException.
			Direction num = (Direction)arg;
			double psi = 0.0;
			double eta = 0.0;
			// Angles are in radians: X minus gives Gamma π, Y minus gives Gamma π/2, Y plus gives
			// Gamma 3π/2, Z minus gives Beta 3π/2 and Z plus gives Beta π/2. Any other direction
			// leaves both angles at 0.
			switch (num)
			{
			case Direction.Xminus:
				psi = System.Math.PI;
				break;
			case Direction.Yminus:
				psi = 1.5707963267948966;
				break;
			case Direction.Yplus:
				psi = 4.71238898038469;
				break;
			case Direction.Zminus:
				eta = 4.71238898038469;
				break;
			case Direction.Zplus:
				eta = 1.5707963267948966;
				break;
			}
			ConnectedBeam connectedBeam = new ConnectedBeam();
			// For example, with myMaxBeamID 5 the beam gets id 5 and a name ending in 5, and the
			// counter then becomes 6.
			connectedBeam.Name = Page.UpdateDirectory(4368) + myMaxBeamID.ToString();
			connectedBeam.Id = myMaxBeamID;
			connectedBeam.Beta = eta;
			connectedBeam.Gamma = psi;
			connectedBeam.NodeId = myTopology.NodeId;
			connectedBeam.Multiplicity = 1;
			ConnectedBeam member = connectedBeam;
			myMaxBeamID++;
			myTopology.ConnectedBeams.Add(member);
			ConnectedBeams.Add(new ConnectedBeamVM(member));
			myParent.UpdatePreview(false);
		}
	}
}
