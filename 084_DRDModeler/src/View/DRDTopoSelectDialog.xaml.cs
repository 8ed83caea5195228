/*
 * Builds a modal dialog that shows one button per topology in a group and hands the chosen
 * topology back through a callback. The constructor merges icon resources, sets the group box
 * header from the group name, and for each item adds a button that stores the item's index in its
 * Tag, with an optional picture and localized text and tooltip looked up from the topology type. A
 * click closes the dialog and passes the item at that index to the callback, at most once. Cancel
 * passes null instead. An unknown group name or topology type throws NotSupportedException while
 * the dialog is being built.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using DRDModeler.DRDPlugIn;
using Controls = System.Windows.Controls;

namespace DRDModeler.View
{
	/// <summary>
	/// Dialog for selecting drd topologies
	/// </summary>
	public partial class DRDTopoSelectDialog : SyneLin.Controls.ModalDialogWindow
	{
		/// <summary>
		/// Receives the chosen topology, or null when the dialog is cancelled.
		/// </summary>
		Action<TopologyDRDesign> myCallback;
		/// <summary>
		/// Set by the first topology click so that later clicks, for example a quick second click
		/// before the window has closed, cannot call the callback again.
		/// </summary>
		bool myIsClicked;
		/// <summary>
		/// Ready-Constructor
		/// </summary>
		/// <param name="src">Buttondata</param>
		/// <param name="onResult">Callbackfunuction to give back result</param>
		public DRDTopoSelectDialog( TopologyDRDesignGroupe src, Action<TopologyDRDesign> onResult )
		{
			myCallback = onResult;
			InitializeComponent();

            // Icons are requested at 90 by 90; the dictionary is merged only when one is returned,
            // so a null result leaves the dialog without those resources instead of failing.
            System.Windows.ResourceDictionary IconDictionary = GALVENO.Colour.Colour8Processor.GetIcon3DResources( new System.Windows.Size( 90, 90 ), GALVENO.Colour.Colour8Processor.ImageType.Basic );

            if ( IconDictionary != null )
            {
                this.Resources.MergedDictionaries.Add( IconDictionary );
            }

			
			// Throws for an unrecognized group name, so construction fails before any button is
			// added.
			groupBoxName.Header = GetGrouName( src.GroupName );
			// Position of the item in src.Items; it is stored in the button's Tag and later used
			// to index src.Items, so the list must keep its order and count until a click. For
			// example, the third item gets Tag 2 and selects src.Items[2].
			int i = 0;
			foreach ( TopologyDRDesign item in src.Items )
			{
				RadButtonInclExplanationControl radButtonInclExpldControl = new RadButtonInclExplanationControl();
				Telerik.Windows.Controls.RadButton button = radButtonInclExpldControl.radButton;

				button.Tag = i;
				// Without a picture the button keeps whatever content
				// RadButtonInclExplanationControl already gives it.
				if ( !string.IsNullOrWhiteSpace( item.ButtonPicture ) )
				{
					var border = new Controls.Border();
					var picture = new Controls.Image();
					// RelativeOrAbsolute accepts either a relative path or a full URI string.
					picture.Source = new BitmapImage( new Uri(item.ButtonPicture, UriKind.RelativeOrAbsolute ) );
					border.Child = picture;
					button.Content = border;
				}
				// The sender passed on is the button itself, whose Tag ButtonClick reads to find
				// the item.
				button.Click += ( s, e1 ) => ButtonClick( src, s );

				// Both lookups throw NotSupportedException for a type they do not list.
				button.ToolTip = GetButtonToolTip( item.TopologyType );
				radButtonInclExpldControl.text.Text = GetButtonText( item.TopologyType );

				myBox.Children.Add( radButtonInclExpldControl );
				i++;
			}
		}

		/// <summary>
		/// Reads the index from the clicked button's Tag, closes the window and then invokes the
		/// callback with the matching item, so the callback runs after Close has been requested.
		/// </summary>
		private void ButtonClick( TopologyDRDesignGroupe src, object s )
		{
			if ( !myIsClicked )
			{
				myIsClicked = true;
				// The cast succeeds because the constructor always stores an int in each button's
				// Tag.
				int idx = (int)((FrameworkElement)s).Tag;
				Close();
				myCallback?.Invoke( src.Items[idx] );
			}
		}

		/// <summary>
		/// Reports cancellation as null to the callback, then sets DialogResult to false, which
		/// closes a window shown with ShowDialog.
		/// </summary>
		private void CancelButton_Click( object sender, RoutedEventArgs e )
		{
			myCallback?.Invoke( null );
			this.DialogResult = false;
		}

		/// <summary>
		/// Maps the four known group names to localized headers using exact, case-sensitive
		/// comparison.
		/// </summary>
		private string GetGrouName( string groupName )
		{
			if (string.Equals(groupName, "MAIN_CONTINUITY" ))
			{
				return Properties.Resources.DrdTopoSelectDialogGroupHeaderMainCentinuity;
			}
			else if ( string.Equals( groupName, "ALTERNATIVE_CENTINUITY" ) )
			{
				return Properties.Resources.DrdTopoSelectDialogGroupHeaderAlternativeCentinuity;
			}
			else if ( string.Equals( groupName, "BRANCHING" ) )
			{
				return Properties.Resources.DrdTopoSelectDialogGroupHeaderBranching;
			}
			else if ( string.Equals( groupName, "CLOSEDELEMENTS" ) )
			{
				return Properties.Resources.DrdTopoSelectDialogGroupHeaderClosedElements;
			}

			// The message is a fixed key-like string, not a localized text.
			throw new NotSupportedException( "DrdTopoSelectDialogUnknownGroupNotSupported" );
		}

		/// <summary>
		/// Maps each of 19 topology types to its localized button label; a new type needs a case
		/// here and in GetButtonToolTip, otherwise building the dialog throws.
		/// </summary>
		private string GetButtonText( string type )
		{
			switch ( type )
			{
				case "MATERIAL_CHANGE":
					return Properties.Resources.DrdTopoSelectDialogMainCentinuityMaterial;
				case "TAPERED_SECTION":
					return Properties.Resources.DrdTopoSelectDialogMainCentinuityTaperedSection;
				case "TAPERED_MEMBER_SECTION":
					return Properties.Resources.DrdTopoSelectDialogMainCentinuityTaperedMemberSection;
				case "BEAM_SECTION":
					return Properties.Resources.DrdTopoSelectDialogMainCentinuityBeamSection;
				case "COLUMN_SECTION":
					return Properties.Resources.DrdTopoSelectDialogMainCentinuityColumnSection;
				case "ELEMENTARY_PLATE_CHANGE":
					return Properties.Resources.DrdTopoSelectDialogMainCentinuityMaterialPlate;
				case "TAPERED_PLATE":
					return Properties.Resources.DrdTopoSelectDialogMainCentinuityTaperedPlate;
				// JOINT uses the main continuity rigid joint text, while RIDGED_JOINT further down
				// uses the branching rigid joint text; they are separate types.
				case "JOINT":
					return Properties.Resources.DrdTopoSelectDialogMainCentinuityRigidJoint;
				case "WELDED_JOINT":
					return Properties.Resources.DrdTopoSelectDialogMainCentinuityWeldedJoint;
				case "CONNECTOR":
					return Properties.Resources.DrdTopoSelectDialogMainCentinuityBoltedConnector;
				case "CLICKED_CONNECTOR":
					return Properties.Resources.DrdTopoSelectDialogMainCentinuityClickedConnector;
				case "ALTERNATIV_MATERIAL_CHANGE":
					return Properties.Resources.DrdTopoSelectDialogAlternativeCentinuityMaterial;
				case "ALTERNATIV_TAPERED_SECTION":
					return Properties.Resources.DrdTopoSelectDialogAlternativeCentinuityTaperedSection;
				case "RIDGED_JOINT":
					return Properties.Resources.DrdTopoSelectDialogBranchingRigidJoint;
				case "HINGED_JOINT":
					return Properties.Resources.DrdTopoSelectDialogBranchingHingedJoint;
				case "NON_ADJACENT_JOINT":
					return Properties.Resources.DrdTopoSelectDialogBranchingNonAdjacentJoint;
				case "STIFF_COLUMN":
					return Properties.Resources.DrdTopoSelectDialogClosedelementsConnectionStiff;
				case "BCLUSTER_BEAM_COLUMN":
					return Properties.Resources.DrdTopoSelectDialogClosedelementsBclusterBeamColumn;
				case "COLLAR_CONNECTION":
					return Properties.Resources.DrdTopoSelectDialogClosedelementsCollarConnection;
			}

			throw new NotSupportedException( "DrdTopoSelectDialogGroupHeaderUnknownGrNotSupported" );
		}

		/// <summary>
		/// Uses the same 19 type strings as GetButtonText, returning the resources with the TT
		/// suffix, so both switches must list the same cases.
		/// </summary>
		private string GetButtonToolTip( string type )
		{
			switch ( type )
			{
				case "MATERIAL_CHANGE":
					return Properties.Resources.DrdTopoSelectDialogMainCentinuityMaterialTT;
				case "TAPERED_SECTION":
					return Properties.Resources.DrdTopoSelectDialogMainCentinuityTaperedSectionTT;
				case "TAPERED_MEMBER_SECTION":
					return Properties.Resources.DrdTopoSelectDialogMainCentinuityTaperedMemberSectionTT;
				case "BEAM_SECTION":
					return Properties.Resources.DrdTopoSelectDialogMainCentinuityBeamSectionTT;
				case "COLUMN_SECTION":
					return Properties.Resources.DrdTopoSelectDialogMainCentinuityColumnSectionTT;
				case "ELEMENTARY_PLATE_CHANGE":
					return Properties.Resources.DrdTopoSelectDialogMainCentinuityMaterialPlateTT;
				case "TAPERED_PLATE":
					return Properties.Resources.DrdTopoSelectDialogMainCentinuityTaperedPlateTT;
				case "JOINT":
					return Properties.Resources.DrdTopoSelectDialogMainCentinuityRigidJointTT;
				case "WELDED_JOINT":
					return Properties.Resources.DrdTopoSelectDialogMainCentinuityWeldedJointTT;
				case "CONNECTOR":
					return Properties.Resources.DrdTopoSelectDialogMainCentinuityBoltedConnectorTT;
				case "CLICKED_CONNECTOR":
					return Properties.Resources.DrdTopoSelectDialogMainCentinuityClickedConnectorTT;
				case "ALTERNATIV_MATERIAL_CHANGE":
					return Properties.Resources.DrdTopoSelectDialogAlternativeCentinuityMaterialTT;
				case "ALTERNATIV_TAPERED_SECTION":
					return Properties.Resources.DrdTopoSelectDialogAlternativeCentinuityTaperedSectionTT;
				case "RIDGED_JOINT":
					return Properties.Resources.DrdTopoSelectDialogBranchingRigidJointTT;
				case "HINGED_JOINT":
					return Properties.Resources.DrdTopoSelectDialogBranchingHingedJointTT;
				case "NON_ADJACENT_JOINT":
					return Properties.Resources.DrdTopoSelectDialogBranchingNonAdjacentJointTT;
				case "STIFF_COLUMN":
					return Properties.Resources.DrdTopoSelectDialogClosedelementsConnectionStiffTT;
				case "BCLUSTER_BEAM_COLUMN":
					return Properties.Resources.DrdTopoSelectDialogClosedelementsBclusterBeamColumnTT;
				case "COLLAR_CONNECTION":
					return Properties.Resources.DrdTopoSelectDialogClosedelementsCollarConnectionTT;
			}

			throw new NotSupportedException( "DrdTopoSelectDialogGroupHeaderUnknownGrNotSupported" );
		}
	}
}
