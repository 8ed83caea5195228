/*
 * Hosts a dialog that edits member settings in a property grid and, when confirmed with OK, builds
 * a new member data object from the grid's values. OnDialogOpened stores the source data, factory
 * and edited flag from the dialog parameters, and it must run before RaiseRequestClose, which
 * relies on all three. On OK the new object is returned under
 * MemberDataDialogView.rsStrMemberData; any other result closes the dialog without it.
 */
using CI.ProjectData;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.Dialogs.ViewModels;
using PrideZa.SMember.Properties;
using Prism.Services.Dialogs;

namespace PrideZa.SMember.ViewModels.Structure
{
	public class MemberDataDialogViewModel : DialogViewModelBase
	{
		private MemberDataPropertyGridViewModel viewModel;

		public MemberDataPropertyGridViewModel ViewModel
		{
			get
			{
				return viewModel;
			}
			set
			{
				SetProperty(ref viewModel, value);
			}
		}

		/// <summary>
		/// Member data passed in under "Source"; it feeds the grid and, when edited is set, is
		/// copied onto the new object.
		/// </summary>
		private IMemberData sourceData;

		/// <summary>
		/// Supplies a new beam or column object on OK, so the source object itself is not modified
		/// here.
		/// </summary>
		private IMemberDataFactory factory;

		private bool edited;

		public MemberDataDialogViewModel()
		{
		}

		public override void OnDialogOpened(IDialogParameters parameters)
		{
			sourceData = parameters.GetValue<IMemberData>("Source");
			factory = parameters.GetValue<IMemberDataFactory>("Factory");
			edited = parameters.GetValue<bool>("Edited");
			// The grid is rebuilt on each opening, so values from an earlier opening do not carry
			// over.
			ViewModel = new MemberDataPropertyGridViewModel(sourceData, edited);
			Title = Resources.MemberDataTitle;
		}

		public override void RaiseRequestClose(IDialogResult dialogResult)
		{
			if (dialogResult.Result == ButtonResult.OK)
			{
				IMemberData memberData = null;
				// Any type other than Beam produces column data.
				if (ViewModel.Type == MemberType.Beam)
				{
					memberData = factory.CreateBeamData();
				}
				else
				{
					memberData = factory.CreateColumnData();
				}
				if (edited)
				{
					// Copying from the source happens before the grid values below are written
					// onto the same object.
					MemberDataFactory.FillEditedData(memberData, sourceData);
				}
				memberData.FillMembersData(ViewModel.WeldDefaults);
				IExpClassesEc2 exp = memberData.ExpClasses as IExpClassesEc2;
				exp.ExpositionClass = ViewModel.ExpositionClass;
				exp.NationalAnnexEN = ViewModel.NationalAnnex;
				exp.StructuralClassEN = ViewModel.StructuralClass;
				exp.WorkingLife = ViewModel.WorkingLife;
				exp.RelativeHumidity = ViewModel.RelativeHumidity;
				// Column-only settings are applied only when the created object implements
				// IMemberColumnDataEc2, so beam data skips this block.
				if (memberData is IMemberColumnDataEc2 data)
				{
					(memberData as IMemberColumnDataEc2).AllowLocalBuckling = ViewModel.AllowLocalBuckling;
					data.LargeDeformGeometric = ViewModel.LargeDeformGeometric;
					data.ImpactOnColumnHeadMode = ViewModel.ImpactOnColumnHeadMode;
					data.ImpactOnColumnFootMode = ViewModel.ImpactOnColumnFootMode;
					data.ImpactOnColumnHeadGeometrical = ViewModel.ImpactOnColumnHeadGeometrical;
					data.ImpactOnColumnFootGeometrical = ViewModel.ImpactOnColumnFootGeometrical;
					data.MinSafetyFactorInDesign = ViewModel.MinSafetyFactorInDesign;
					data.MinSafetyFactorInBuildingStage = ViewModel.MinSafetyFactorInBuildingStage;
					data.FridayLevel = ViewModel.FridayLevel;
					data.GlassSizeFrom = ViewModel.GlassSizeFrom;
					data.GlassSizeTo = ViewModel.GlassSizeTo;
					data.FridayMemberGroup = ViewModel.FridayMemberGroup;
					data.GlassDeflection = ViewModel.GlassDeflection;
					data.StressShear = ViewModel.StressShear;
					data.StressBendingCompression = ViewModel.StressBendingCompression;
				}
				dialogResult.Parameters.AddParameterIfNotNull(MemberDataDialogView.rsStrMemberData, memberData);
			}
			// The base close runs for every result, so Cancel also closes the dialog.
			base.RaiseRequestClose(dialogResult);
		}
	}
}
