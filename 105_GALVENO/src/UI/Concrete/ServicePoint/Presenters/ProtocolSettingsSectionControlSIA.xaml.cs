/*
 * Edits which result chapters and details go into a section-check report, for the setting object
 * held in DataContext. Check boxes are disabled when CalcSectSetup says a check was not
 * calculated. Rows are shown or hidden from project data in ContainerStorage, namely the member
 * that owns CalcSectSetup and its first check section. A DataContext change runs
 * SetControlsEnabling, which calls UpdateControls, which calls VisibilityAccSetting. CalcSectSetup
 * must be assigned before DataContext changes, or enabling and visibility are skipped. Each detail
 * button clones one sub-setting, edits the clone in PropEditDialog, and stores it back only when
 * the dialog is confirmed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.SIA;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using CI.Utils;
using Unity;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters
{
	public partial class ProtocolSettingsSectionControlSIA : ObjectPresentationControl
	{
		public NationalAnnexCode AnnexCode { get; set; }
		/// <summary>
		/// Calculation setup whose check flags decide which check boxes stay enabled, and the key
		/// UpdateControls uses to find the owning member; while it is null, both enabling and
		/// visibility evaluation are skipped.
		/// </summary>
		public IMemberDataCalculationSetup CalcSectSetup { get; set; }
		/// <summary>
		/// Unity container handed to PropEditDialog; while it is null, every detail button click
		/// only marks the event handled and opens no dialog.
		/// </summary>
		public IUnityContainer Container { get; set; }
		/// <summary>
		/// When false, SetControlsEnabling disables nameEdit; that method never sets it back to
		/// enabled.
		/// </summary>
		public bool NameEditable { get; set; }
		/// <summary>
		/// Read only in SetControlsEnabling: false collapses the 2D setting rows, true collapses
		/// the extreme-settings name section instead.
		/// </summary>
		public bool Show2DMemberResults;

		/// <summary>
		/// Leaves Container null, so the detail buttons do nothing until Container is assigned.
		/// </summary>
		public ProtocolSettingsSectionControlSIA()
		{
			InitializeComponent();
			// Subscribing here makes every new setting object re-run enabling and visibility.
			this.DataContextChanged += OnDataContextChanged;
			NameEditable = true;
			Show2DMemberResults = false;
		}

		/// <summary>
		/// Same setup as the parameterless constructor, plus the container needed by the detail
		/// dialogs and an explicit UNDEFINED annex code.
		/// </summary>
		public ProtocolSettingsSectionControlSIA(IUnityContainer container)
		{
			InitializeComponent();
			this.DataContextChanged += OnDataContextChanged;
			NameEditable = true;
			Container = container;
			Show2DMemberResults = false;
			AnnexCode = NationalAnnexCode.UNDEFINED;
		}

		/// <summary>
		/// When the storage is replaced, the member and section lookups must run again, so
		/// visibility is recomputed from the new data.
		/// </summary>
		protected override void OnContainerStorageChange()
		{
			UpdateControls();
		}

		/// <summary>
		/// Enabling always runs first. UpdateControls runs again only when the new DataContext is a
		/// different object, compared by reference. When CalcSectSetup is set, SetControlsEnabling
		/// has already called UpdateControls, so visibility can be evaluated twice on one change.
		/// </summary>
		private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as ProtocolSettingsSectionControlSIA).SetControlsEnabling();
			var ctrl = sender as ProtocolSettingsSectionControlSIA;
			if (e.NewValue != e.OldValue)
			{
				ctrl.UpdateControls();
			}
		}

		/// <summary>
		/// Walks a chain of lookups: defined country code, then an IProjectDataConcreteSIA entry,
		/// then the first member whose concrete member data has a calculation setup equal to
		/// CalcSectSetup, then that member's first check section. If any link is missing it returns
		/// silently and leaves current visibility untouched.
		/// </summary>
		private void UpdateControls()
		{
			if (base.ContainerStorage == null || this.DataContext == null || CalcSectSetup == null)
			{
				return;
			}

			var code = CountryCode.Undefined;

			var projectData = ContainerStorage.GetContainer<IProjectData>().FirstOrDefault();

			if (projectData != null)
			{
				code = projectData.Code;
			}

			// With no project data, or a project whose code is Undefined, no visibility rules are
			// applied.
			if (code == CountryCode.Undefined)
			{
				return;
			}

			IProjectDataConcrete projectDataConcrete = null;

			var projectDataContainer = ContainerStorage.GetContainer<IProjectDataConcrete>();

			if (projectDataContainer != null)
			{
				// Only the first concrete project data that implements the SIA interface is used;
				// other concrete project data entries are ignored.
				projectDataConcrete = projectDataContainer.FirstOrDefault(c => c is IProjectDataConcreteSIA);
			}

			if (projectDataConcrete == null)
			{
				return;
			}

			var memberContainer = ContainerStorage.GetContainer<ICheckMember>();

			if (memberContainer != null)
			{
				// Members are matched through Equals on the calculation setup; if several members
				// share an equal setup, the first one in container order decides visibility.
				var memberData = memberContainer.Where(m => m.GetAttribute<IConcreteMemberData>() != null && m.GetAttribute<IConcreteMemberData>().GetCalculationSetup().Equals(CalcSectSetup)).FirstOrDefault();

				if (memberData != null)
				{
					// Scans all single-check sections in storage and keeps those whose CheckMember
					// equals the matched member.
					var resSectionsContainer = ContainerStorage.GetContainer<ISingleCheckSection>().GetElements().Values.Where(rs => rs.CheckMember.Equals(memberData)); ;

					if (resSectionsContainer != null)
					{
						// The first matching section stands for the whole member; if the member
						// has no sections, resSec is null and VisibilityAccSetting returns at its
						// null guard.
						var resSec = resSectionsContainer.FirstOrDefault();

						// The member data is fetched again through IMemberAttributes; if the
						// member does not implement it, the null-conditional passes null and no
						// visibility change happens.
						VisibilityAccSetting(projectDataConcrete, (memberData as IMemberAttributes)?.GetAttribute<IConcreteMemberData>(), resSec);
					}
				}
			}
		}

		/// <summary>
		/// A box and its detail button stay enabled when either flag of a pair is set, for example
		/// ULSShear or ULSShearTwoWaySlab; torsion, stiffness, deflection, brittle failure and
		/// M-N-kappa depend on one flag each. Example: ULSTorsion false disables and unchecks
		/// chResULSCheckTorsionEx and disables btnResULSCheckTorsion.
		/// </summary>
		private void SetControlsEnabling()
		{
			if (CalcSectSetup != null)
			{
				SetControlEnabling(CalcSectSetup.ULSresponse || CalcSectSetup.ULSresponseTwoWaySlab, chResULSCheckResponseEx, btnResULSCheckResponse);
				SetControlEnabling(CalcSectSetup.ULSdiagram || CalcSectSetup.ULSdiagramTwoWaySlab, chResultDiagramCapacityEx, btnResultDiagramCapacity);
				SetControlEnabling(CalcSectSetup.ULSShear || CalcSectSetup.ULSShearTwoWaySlab, chResULSCheckShearEx, btnResULSCheckShear);
				SetControlEnabling(CalcSectSetup.ULSTorsion, chResULSCheckTorsionEx, btnResULSCheckTorsion);
				SetControlEnabling(CalcSectSetup.ULSInteraction || CalcSectSetup.ULSInteractionTwoWaySlab, chResULSCheckInteractionEx, btnResULSCheckInteraction);
				SetControlEnabling(CalcSectSetup.Detailing || CalcSectSetup.DetailingTwoWaySlab, chResULSCheckDetailingEx, btnResULSCheckDetailing);
				SetControlEnabling(CalcSectSetup.SLScrack || CalcSectSetup.SLScrackTwoWaySlab, chResSLSCheckCrackWidthEx, btnResSLSCheckCrackWidth);
				SetControlEnabling(CalcSectSetup.SLSstressLimitation || CalcSectSetup.SLSstressLimitationTwoWaySlab, chResSLSStressLimitationEx, btnResSLSStressLimitation);
				SetControlEnabling(CalcSectSetup.SLSstiffnesses, chResSLSStiffnessEx, btnResSLSStiffness);
				SetControlEnabling(CalcSectSetup.SLSdeflections, chResSLSDeflectionEx, btnResSLSDeflection);
				SetControlEnabling(CalcSectSetup.SLSBrittleFailure, chResSLSBrittleFailureEx, btnResSLSBrittleFailure);
				SetControlEnabling(CalcSectSetup.MNKappaDiagram, chResULSCheckMNKappaEx, btnResULSCheckMNKappa);

				// Visibility is refreshed here only when a setup exists, because UpdateControls
				// needs it to find the member.
				UpdateControls();
			}

			if (!NameEditable)
			{
				nameEdit.IsEnabled = false;
			}

			// The two branches are exclusive: either the 2D setting rows or the extreme-settings
			// name section is collapsed.
			if (!Show2DMemberResults)
			{
				this.setting2D.Visibility = Visibility.Collapsed;
				this.gridSetting2D.Visibility = Visibility.Collapsed;
				this.gridLine11.Visibility = Visibility.Collapsed;
				this.gridLine12.Visibility = Visibility.Collapsed;
			}
			else
			{
				this.nameSectionExtremeSetings.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Shows or collapses each report row as a group: label, check box, detail button and
		/// separator line. Example: a Column with a non-staged section shows the deflection row and
		/// hides the action-stage, losses and brittle-failure rows. A staged section with tendons
		/// hides the deflection row and shows action-stage, losses and brittle-failure. Any null
		/// argument leaves all rows as they were.
		/// </summary>
		private void VisibilityAccSetting(IProjectDataConcrete projectData, IConcreteMemberData memberData, ISingleCheckSection section)
		{
			if (projectData == null || memberData == null || section == null)
			{
				return;
			}

			// Despite its name, this flag drives the deflection row (Prop14, chResSLSDeflectionEx,
			// btnResSLSDeflection, Line3). It is true only for Column or Pad_Footing members whose
			// section is not staged.
			bool isLimitationStiffnessesVisible = (memberData.MemberType == GALVENO.StructModel.Structure.MemberType.Column
				|| memberData.MemberType == GALVENO.StructModel.Structure.MemberType.Pad_Footing) && !(section is IStagedSection);
			bool isLimitationStressVisible = false;
			// Brittle failure applies only to a staged section whose reinforcement contains a
			// tendon; the losses rows below use the same condition.
			bool isBrittleFailureVisible = section is IStagedSection && section.ReinfSection.ExistTendon();
			bool isMNKappaDiagramVisible = false;

			Prop12.Visibility = isLimitationStressVisible ? Visibility.Visible : Visibility.Collapsed;
			chResSLSStressLimitationEx.Visibility = isLimitationStressVisible ? Visibility.Visible : Visibility.Collapsed;
			btnResSLSStressLimitation.Visibility = isLimitationStressVisible ? Visibility.Visible : Visibility.Collapsed;
			Line1.Visibility = isLimitationStressVisible ? Visibility.Visible : Visibility.Collapsed;

			Prop14.Visibility = isLimitationStiffnessesVisible ? Visibility.Visible : Visibility.Collapsed;
			chResSLSDeflectionEx.Visibility = isLimitationStiffnessesVisible ? Visibility.Visible : Visibility.Collapsed;
			btnResSLSDeflection.Visibility = isLimitationStiffnessesVisible ? Visibility.Visible : Visibility.Collapsed;
			Line3.Visibility = isLimitationStiffnessesVisible ? Visibility.Visible : Visibility.Collapsed;

			Prop15.Visibility = isBrittleFailureVisible ? Visibility.Visible : Visibility.Collapsed;
			chResSLSBrittleFailureEx.Visibility = isBrittleFailureVisible ? Visibility.Visible : Visibility.Collapsed;
			btnResSLSBrittleFailure.Visibility = isBrittleFailureVisible ? Visibility.Visible : Visibility.Collapsed;
			Line4.Visibility = isBrittleFailureVisible ? Visibility.Visible : Visibility.Collapsed;

			Prop1111.Visibility = isMNKappaDiagramVisible ? Visibility.Visible : Visibility.Collapsed;
			chResULSCheckMNKappaEx.Visibility = isMNKappaDiagramVisible ? Visibility.Visible : Visibility.Collapsed;
			btnResULSCheckMNKappa.Visibility = isMNKappaDiagramVisible ? Visibility.Visible : Visibility.Collapsed;
			Line1111.Visibility = isMNKappaDiagramVisible ? Visibility.Visible : Visibility.Collapsed;

			// The action-stage rows need only a staged section; tendons are not required.
			chActionStage.Visibility = section is IStagedSection ? Visibility.Visible : Visibility.Collapsed;
			chActionStageEx.Visibility = section is IStagedSection ? Visibility.Visible : Visibility.Collapsed;
			lineActionStage.Visibility = section is IStagedSection ? Visibility.Visible : Visibility.Collapsed;

			chLosses.Visibility = section is IStagedSection && section.ReinfSection.ExistTendon() ? Visibility.Visible : Visibility.Collapsed;
			chLossesEx.Visibility = section is IStagedSection && section.ReinfSection.ExistTendon() ? Visibility.Visible : Visibility.Collapsed;
			btnLosses.Visibility = section is IStagedSection && section.ReinfSection.ExistTendon() ? Visibility.Visible : Visibility.Collapsed;
			lineLosses.Visibility = section is IStagedSection && section.ReinfSection.ExistTendon() ? Visibility.Visible : Visibility.Collapsed;
		}

		/// <summary>
		/// Only ever disables: when enable is true nothing changes, so a control disabled earlier
		/// is not turned back on here. Clearing DataContext before unchecking detaches the box from
		/// the inherited setting object, so the forced false stays on the control.
		/// </summary>
		private void SetControlEnabling(bool enable, CheckBox control, Button button = null)
		{

			if (!enable)
			{
				control.DataContext = null;
				control.IsEnabled = false;
				control.IsChecked = false;
				if (button != null)
				{
					button.IsEnabled = false;
				}
			}
		}

		#region Methods - Events

		/// <summary>
		/// Acts only when DataContext is a section document setting. Loads and the boxes after the
		/// result checks are always checked. Each result box is checked only if CalcSectSetup is
		/// null or its check was calculated, using the same flag pairs as SetControlsEnabling.
		/// Example: ULSTorsion false leaves the torsion box as it was.
		/// </summary>
		private void SelectAll_Click(object sender, RoutedEventArgs e)
		{
			if (this.DataContext is ISectionDocumentSetting)
			{
				chLoadsEx.IsChecked = true;
				if (CalcSectSetup == null || CalcSectSetup != null && (CalcSectSetup.ULSresponse || CalcSectSetup.ULSresponseTwoWaySlab))
				{
					chResULSCheckResponseEx.IsChecked = true;
				}

				if (CalcSectSetup == null || CalcSectSetup != null && (CalcSectSetup.ULSShear || CalcSectSetup.ULSShearTwoWaySlab))
				{
					chResULSCheckShearEx.IsChecked = true;
				}

				if (CalcSectSetup == null || CalcSectSetup != null && (CalcSectSetup.ULSdiagram || CalcSectSetup.ULSdiagramTwoWaySlab))
				{
					chResultDiagramCapacityEx.IsChecked = true;
				}

				if (CalcSectSetup == null || CalcSectSetup != null && CalcSectSetup.ULSTorsion)
				{
					chResULSCheckTorsionEx.IsChecked = true;
				}

				if (CalcSectSetup == null || CalcSectSetup != null && (CalcSectSetup.ULSInteraction || CalcSectSetup.ULSInteractionTwoWaySlab))
				{
					chResULSCheckInteractionEx.IsChecked = true;
				}

				if (CalcSectSetup == null || CalcSectSetup != null && (CalcSectSetup.Detailing || CalcSectSetup.DetailingTwoWaySlab))
				{
					chResULSCheckDetailingEx.IsChecked = true;
				}

				if (CalcSectSetup == null || CalcSectSetup != null && (CalcSectSetup.SLScrack || CalcSectSetup.SLScrackTwoWaySlab))
				{
					chResSLSCheckCrackWidthEx.IsChecked = true;
				}

				if (CalcSectSetup == null || CalcSectSetup != null && (CalcSectSetup.SLSstressLimitation || CalcSectSetup.SLSstressLimitationTwoWaySlab))
				{
					chResSLSStressLimitationEx.IsChecked = true;
				}

				if (CalcSectSetup == null || CalcSectSetup != null && CalcSectSetup.SLSstiffnesses)
				{
					chResSLSStiffnessEx.IsChecked = true;
				}

				if (CalcSectSetup == null || CalcSectSetup != null && CalcSectSetup.SLSdeflections)
				{
					chResSLSDeflectionEx.IsChecked = true;
				}

				if (CalcSectSetup == null || CalcSectSetup != null && CalcSectSetup.SLSBrittleFailure)
				{
					chResSLSBrittleFailureEx.IsChecked = true;
				}

				if (CalcSectSetup == null || CalcSectSetup != null && CalcSectSetup.MNKappaDiagram)
				{
					chResULSCheckMNKappaEx.IsChecked = true;
				}

				chActionStageEx.IsChecked = true;
				chLossesEx.IsChecked = true;
				chNonconfEx.IsChecked = true;
				chExplEx.IsChecked = true;
				chPictureEx.IsChecked = true;
				chOnlyCriticalExtrEx.IsChecked = true;
			}
		}

		/// <summary>
		/// Copies a stored protocol setting into the current setting object in place, so bindings
		/// to that object stay valid. Visibility is then recomputed. A null result from the helper
		/// leaves everything unchanged.
		/// </summary>
		private void Import_Click(object sender, RoutedEventArgs e)
		{
			var sectDocSetting = this.DataContext as ISectionDocumentSetting;

			if (sectDocSetting != null)
			{
				var actualSetting = ProtocolSettingsHelper.LoadActualProtocolSetting(sectDocSetting);
				if (actualSetting != null)
				{
					sectDocSetting.CopyData(actualSetting);
					UpdateControls();
				}
			}
		}

		/// <summary>
		/// Persists the current setting through the helper so a later Import can load it again.
		/// </summary>
		private void Export_Click(object sender, RoutedEventArgs e)
		{
			var sectDocSetting = this.DataContext as ISectionDocumentSetting;

			if (sectDocSetting != null)
			{
				ProtocolSettingsHelper.SaveActualProtocolSetting(sectDocSetting);
			}
		}

		private bool IsStageSection()
		{
			return true;
		}

		/// <summary>
		/// Unlike SelectAll, this clears every box without consulting CalcSectSetup.
		/// </summary>
		private void UnSelectAll_Click(object sender, RoutedEventArgs e)
		{
			if (this.DataContext is ISectionDocumentSetting)
			{
				chLoadsEx.IsChecked = false;
				chResULSCheckResponseEx.IsChecked = false;
				chResULSCheckShearEx.IsChecked = false;
				chResultDiagramCapacityEx.IsChecked = false;
				chResultDiagramCapacityEx.IsChecked = false;
				chResULSCheckTorsionEx.IsChecked = false;
				chResULSCheckInteractionEx.IsChecked = false;
				chResULSCheckDetailingEx.IsChecked = false;
				chResSLSCheckCrackWidthEx.IsChecked = false;
				chResSLSStressLimitationEx.IsChecked = false;
				chResSLSStiffnessEx.IsChecked = false;
				chResSLSDeflectionEx.IsChecked = false;
				chResSLSBrittleFailureEx.IsChecked = false;
				chResULSCheckMNKappaEx.IsChecked = false;
				chActionStageEx.IsChecked = false;
				chLossesEx.IsChecked = false;
				chNonconfEx.IsChecked = false;
				chExplEx.IsChecked = false;
				chPictureEx.IsChecked = false;
				chOnlyCriticalExtrEx.IsChecked = false;
			}
		}

		/// <summary>
		/// Every detail handler follows one pattern. It marks the click handled so it does not
		/// bubble further. It acts only when the source is a Button and Container exists. It edits
		/// a copy through ShowDlg and assigns the copy back only on confirmation. This one first
		/// runs the setting's response-picture check so the copy reflects it.
		/// </summary>
		private void btnResULSCheckResponse_Click(object sender, RoutedEventArgs e)
		{

			e.Handled = true;
			var button = e.OriginalSource as Button;
			if (button != null && Container != null)
			{
				((this.DataContext as SectionDocumentSetting)).CheckResULSCheckResponsePicture();

				var replSetting = ShowDlg((this.DataContext as SectionDocumentSetting).ResULSCheckResponseSet);

				if (replSetting != null)
				{
					((this.DataContext as SectionDocumentSetting)).ResULSCheckResponseSet = replSetting;
				}
			}

		}

		/// <summary>
		/// Same pattern as the response handler, without a picture check before the dialog.
		/// </summary>
		private void btnResultDiagramCapacity_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			var button = e.OriginalSource as Button;
			if (button != null && Container != null)
			{
				var replSetting = ShowDlg((this.DataContext as SectionDocumentSetting).ResultDiagramCapacitySet);

				if (replSetting != null)
				{
					((this.DataContext as SectionDocumentSetting)).ResultDiagramCapacitySet = replSetting;
				}
			}
		}

		/// <summary>
		/// Edits the shear sub-setting; cancelling keeps the original object assigned.
		/// </summary>
		private void btnResULSCheckShear_Click(object sender, RoutedEventArgs e)
		{

			e.Handled = true;
			var button = e.OriginalSource as Button;
			if (button != null && Container != null)
			{
				var replSetting = ShowDlg((this.DataContext as SectionDocumentSetting).ResULSCheckShearSet);

				if (replSetting != null)
				{
					((this.DataContext as SectionDocumentSetting)).ResULSCheckShearSet = replSetting;
				}
			}

		}

		/// <summary>
		/// Edits the torsion sub-setting with the shared clone-and-confirm pattern.
		/// </summary>
		private void btnResULSCheckTorsion_Click(object sender, RoutedEventArgs e)
		{

			e.Handled = true;
			var button = e.OriginalSource as Button;
			if (button != null && Container != null)
			{
				var replSetting = ShowDlg((this.DataContext as SectionDocumentSetting).ResULSCheckTorsionSet);

				if (replSetting != null)
				{
					((this.DataContext as SectionDocumentSetting)).ResULSCheckTorsionSet = replSetting;
				}
			}

		}

		/// <summary>
		/// Edits the lateral-shear sub-setting; no enabling or visibility rule in this class
		/// touches a lateral-shear control.
		/// </summary>
		private void btnResULSCheckLateralShear_Click(object sender, RoutedEventArgs e)
		{

			e.Handled = true;
			var button = e.OriginalSource as Button;
			if (button != null && Container != null)
			{
				var replSetting = ShowDlg((this.DataContext as SectionDocumentSetting).ResULSCheckLateralShearSet);

				if (replSetting != null)
				{
					((this.DataContext as SectionDocumentSetting)).ResULSCheckLateralShearSet = replSetting;
				}
			}

		}

		/// <summary>
		/// Runs the interaction picture check on the setting before its interaction sub-setting is
		/// copied for editing.
		/// </summary>
		private void btnResULSCheckInteraction_Click(object sender, RoutedEventArgs e)
		{

			e.Handled = true;
			var button = e.OriginalSource as Button;
			if (button != null && Container != null)
			{
				((this.DataContext as SectionDocumentSetting)).CheckResULSCheckInteractionPicture();

				var replSetting = ShowDlg((this.DataContext as SectionDocumentSetting).ResULSCheckInteractionSet);

				if (replSetting != null)
				{
					((this.DataContext as SectionDocumentSetting)).ResULSCheckInteractionSet = replSetting;
				}
			}

		}

		/// <summary>
		/// Runs the stress-limitation picture check before the copy is made, so the dialog starts
		/// from the checked state.
		/// </summary>
		private void btnResSLSStressLimitation_Click(object sender, RoutedEventArgs e)
		{

			e.Handled = true;
			var button = e.OriginalSource as Button;
			if (button != null && Container != null)
			{
				((this.DataContext as SectionDocumentSetting)).CheckSLSStressLimitationPicture();

				var replSetting = ShowDlg((this.DataContext as SectionDocumentSetting).ResSLSStressLimitationSet);

				if (replSetting != null)
				{
					((this.DataContext as SectionDocumentSetting)).ResSLSStressLimitationSet = replSetting;
				}
			}

		}

		/// <summary>
		/// Runs the crack-width picture check before copying the crack-width sub-setting.
		/// </summary>
		private void btnResSLSCheckCrackWidth_Click(object sender, RoutedEventArgs e)
		{

			e.Handled = true;
			var button = e.OriginalSource as Button;
			if (button != null && Container != null)
			{
				((this.DataContext as SectionDocumentSetting)).CheckResCrackWidthPicture();

				var replSetting = ShowDlg((this.DataContext as SectionDocumentSetting).ResSLSCheckCrackWidthSet);

				if (replSetting != null)
				{
					((this.DataContext as SectionDocumentSetting)).ResSLSCheckCrackWidthSet = replSetting;
				}
			}

		}

		/// <summary>
		/// Runs the stiffness picture check before copying the stiffness sub-setting.
		/// </summary>
		private void btnResSLSStiffness_Click(object sender, RoutedEventArgs e)
		{

			e.Handled = true;
			var button = e.OriginalSource as Button;
			if (button != null && Container != null)
			{
				((this.DataContext as SectionDocumentSetting)).CheckResSLSStiffnessPicture();

				var replSetting = ShowDlg((this.DataContext as SectionDocumentSetting).ResSLSStiffnessSet);

				if (replSetting != null)
				{
					((this.DataContext as SectionDocumentSetting)).ResSLSStiffnessSet = replSetting;
				}
			}

		}

		/// <summary>
		/// Edits the deflection sub-setting; its button is shown only under the Column or
		/// Pad_Footing rule in VisibilityAccSetting.
		/// </summary>
		private void btnResSLSDeflection_Click(object sender, RoutedEventArgs e)
		{

			e.Handled = true;
			var button = e.OriginalSource as Button;
			if (button != null && Container != null)
			{
				var replSetting = ShowDlg((this.DataContext as SectionDocumentSetting).ResSLSDeflectionSet);

				if (replSetting != null)
				{
					((this.DataContext as SectionDocumentSetting)).ResSLSDeflectionSet = replSetting;
				}
			}
		}

		/// <summary>
		/// Edits the brittle-failure sub-setting, whose row is shown only for staged sections with
		/// tendons.
		/// </summary>
		private void btnResSLSBrittleFailure_Click(object sender, RoutedEventArgs e)
		{

			e.Handled = true;
			var button = e.OriginalSource as Button;
			if (button != null && Container != null)
			{
				var replSetting = ShowDlg((this.DataContext as SectionDocumentSetting).ResSLSBrittleFailureSet);

				if (replSetting != null)
				{
					((this.DataContext as SectionDocumentSetting)).ResSLSBrittleFailureSet = replSetting;
				}
			}
		}

		/// <summary>
		/// Edits the detailing sub-setting, stored in ResDetailingSet.
		/// </summary>
		private void btnResULSCheckDetailing_Click(object sender, RoutedEventArgs e)
		{

			e.Handled = true;
			var button = e.OriginalSource as Button;
			if (button != null && Container != null)
			{
				var replSetting = ShowDlg((this.DataContext as SectionDocumentSetting).ResDetailingSet);

				if (replSetting != null)
				{
					((this.DataContext as SectionDocumentSetting)).ResDetailingSet = replSetting;
				}
			}
		}

		/// <summary>
		/// Edits the M-N-kappa sub-setting with the shared pattern.
		/// </summary>
		private void btnResULSCheckMNKappa_Click(object sender, RoutedEventArgs e)
		{

			e.Handled = true;
			var button = e.OriginalSource as Button;
			if (button != null && Container != null)
			{
				var replSetting = ShowDlg((this.DataContext as SectionDocumentSetting).ResMNKappaSet);

				if (replSetting != null)
				{
					((this.DataContext as SectionDocumentSetting)).ResMNKappaSet = replSetting;
				}
			}
		}

		/// <summary>
		/// Edits the losses sub-setting; its button is visible only for staged sections with
		/// tendons.
		/// </summary>
		private void btnLosses_Click(object sender, RoutedEventArgs e)
		{

			e.Handled = true;
			var button = e.OriginalSource as Button;

			if (button != null && Container != null)
			{
				var replSetting = ShowDlg((DataContext as SectionDocumentSetting).ResLossesSet);

				if (replSetting != null)
				{
					((DataContext as SectionDocumentSetting)).ResLossesSet = replSetting;
				}
			}
		}

		/// <summary>
		/// Works on a clone so that cancelling leaves the original untouched. Returns the edited
		/// clone when ShowDialog yields true and null otherwise, and callers treat null as
		/// cancelled. Reading Value assumes ShowDialog returns a non-null result.
		/// </summary>
		private SectionCheckReportSetting ShowDlg(SectionCheckReportSetting origSetting)
		{
			var replSetting = (SectionCheckReportSetting)origSetting.Clone();

			var dlg = new PropEditDialog(this.ContainerStorage, this.Container, replSetting, false, null);

			if (dlg.ShowDialog().Value)
			{
				return replSetting;
			}

			return null;
		}

		/// <summary>
		/// Overload for sub-settings typed by interface; the clone is cast to the concrete
		/// SectionCheckReportSetting that PropEditDialog edits and callers store.
		/// </summary>
		private SectionCheckReportSetting ShowDlg(ISectionCheckReportSetting origSetting)
		{
			var replSetting = (SectionCheckReportSetting)origSetting.Clone();

			var dlg = new PropEditDialog(this.ContainerStorage, this.Container, replSetting, false, null);

			if (dlg.ShowDialog().Value)
			{
				return replSetting;
			}

			return null;
		}
		#endregion
	}
}
