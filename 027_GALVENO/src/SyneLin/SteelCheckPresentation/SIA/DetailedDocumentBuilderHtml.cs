/*
 * Writes the SIA steel setup section of an HTML protocol into a caller-supplied StringBuilder. The
 * single method first resolves the SIA steel setup from the protocol model's containers. It then
 * scans the model's check members to see whether any SIA design option needs the national
 * document. Next it copies setup values into a fresh design-options model and may clear a block of
 * its flags. Finally it hands the builder, model and options to the detailed section writer, so
 * that order of steps must be kept.
 */
using System.Collections.Generic;
using System.Text;

using GALVENO.UI.StructModel.HtmlProtocol;
using Localization;
using CT = CI.Theme;
using Services = GALVENO.Services;
using UI = GALVENO.UI;


namespace SyneLin.SteelCheckPresentation.SIA
{
	internal class DetailedDocumentBuilderHtml
	{
		/// <summary>
		/// The model is the source of both the setup and the check members, and sb is appended to
		/// only through DetailedSectionWriter at the end.
		/// </summary>
		internal void CreateSteelSetupSIA(StringBuilder sb, ProtocolModelSteel model)
		{
			// Starts as null and is filled through the ref argument of SetupResolver, which is
			// called with 1; every getter below reads from whatever it holds afterwards.
			Services.Setup.Steel.SIA.ISteelSetupSIA SteelSetupSIA = null;
			bool requestOk = SetupResolver.Invoke(SetupModelAccessor.Invoke(ProtocolModelWrapper.Invoke(ModelContainerProvider.Invoke(model)).GetContainer<Services.Setup.Steel.SIA.ISteelSetupSIA>()), 1, ref SteelSetupSIA);
			bool isNationalDocumentNeccesary = false;

			// The members come through the same container chain as the setup, so both describe the
			// same protocol model.
			IEnumerator<GALVENO.StructModel.Structure.ICheckMember> checkMembers = CheckMemberEnumeratorSource.Invoke(ProtocolModelWrapper.Invoke(ModelContainerProvider.Invoke(model)).GetContainer<GALVENO.StructModel.Structure.ICheckMember>());
			// The finally block disposes the enumerator on normal completion, on the early break
			// and if an attribute lookup or evaluation throws.
			try
			{
				while (EnumeratorMoveNext.Invoke(checkMembers))
				{
					GALVENO.SWCCCheckData.IDesignOptionSteelData designOptions = ((CI.DataModel.IMemberAttributes)MemberAttributeAccessor.Invoke(checkMembers)).GetAttribute<GALVENO.SWCCCheckData.IDesignOptionSteelData>();
					// Members whose design options belong to another standard fail this pattern
					// match and are skipped.
					if (designOptions is GALVENO.Services.Setup.Steel.SIA.IDesignOptionsSteelDataSIA designOptionSIA)
					{
						if (DesignOptionEvaluator.Invoke(designOptionSIA))
						{
							isNationalDocumentNeccesary = true;
							// One qualifying member is enough, so the scan stops there and the
							// remaining members are not visited.
							break;
						}
					}
				}
			}
			finally
			{
				if (checkMembers != null)
				{
					EnumeratorDisposer.Invoke(checkMembers);
				}
			}

			DesignOptionsModelSIA designOptsModel = DesignOptionsFactory.Run();
			OptionsPrimarySetter.Invoke(designOptsModel, SetupPrimaryGetter.Invoke(SteelSetupSIA));
			OptionsSecondarySetter.Invoke(designOptsModel, SetupSecondaryGetter.Invoke(SteelSetupSIA));
			OptionsTertiarySetter.Invoke(designOptsModel, SetupTertiaryGetter.Invoke(SteelSetupSIA));
			OptionsQuaternarySetter.Invoke(designOptsModel, SetupQuaternaryGetter.Invoke(SteelSetupSIA));
			OptionsQuinarySetter.Invoke(designOptsModel, SetupQuinaryGetter.Invoke(SteelSetupSIA));
			OptionsSenarySetter.Invoke(designOptsModel, SetupSenaryGetter.Invoke(SteelSetupSIA));
			// The septenary and denary values are negated when copied, so true in the setup
			// becomes false in the options; all other copies pass through unchanged.
			OptionsSeptenarySetter.Invoke(designOptsModel, !SetupSeptenaryGetter.Invoke(SteelSetupSIA));
			OptionsOctonarySetter.Invoke(designOptsModel, SetupOctonaryGetter.Invoke(SteelSetupSIA));
			OptionsNonarySetter.Invoke(designOptsModel, SetupNonaryGetter.Invoke(SteelSetupSIA));
			OptionsDenarySetter.Invoke(designOptsModel, !SetupDenaryGetter.Invoke(SteelSetupSIA));
			OptionsUndenarySetter.Invoke(designOptsModel, SetupUndenaryGetter.Invoke(SteelSetupSIA));
			OptionsDuodenarySetter.Invoke(designOptsModel, SetupDuodenaryGetter.Invoke(SteelSetupSIA));
			OptionsTredenarySetter.Invoke(designOptsModel, SetupTredenaryGetter.Invoke(SteelSetupSIA));
			OptionsQuattuordenarySetter.Invoke(designOptsModel, SetupQuattuordenaryGetter.Invoke(SteelSetupSIA));
			OptionsQuindenarySetter.Invoke(designOptsModel, SetupQuindenaryGetter.Invoke(SteelSetupSIA));
			OptionsSedenarySetter.Invoke(designOptsModel, SetupSedenaryGetter.Invoke(SteelSetupSIA));
			OptionsSeptendenarySetter.Invoke(designOptsModel, SetupSeptendenaryGetter.Invoke(SteelSetupSIA));
			OptionsOctodenarySetter.Invoke(designOptsModel, SetupOctodenaryGetter.Invoke(SteelSetupSIA));
			OptionsNovendenarySetter.Invoke(designOptsModel, SetupNovendenaryGetter.Invoke(SteelSetupSIA));
			// These two flags are cleared on every call, whatever the setup or validation result.
			OptionsVigesimalFlagSetter.Invoke(designOptsModel, false);
			OptionsTrigesimalFlagSetter.Invoke(designOptsModel, false);
			// The flags below are cleared only when the validator rejects the options and no
			// member needed the national document; if even one member qualified, they keep the
			// values the factory gave them.
			if (!DesignOptionsValidator.Invoke(designOptsModel) && !isNationalDocumentNeccesary)
			{
				OptionsQuadragesimalFlagSetter.Invoke(designOptsModel, false);
				OptionsQuinquagesimalFlagSetter.Invoke(designOptsModel, false);
				OptionsSexagesimalFlagSetter.Invoke(designOptsModel, false);
				OptionsSeptuagesimalFlagSetter.Invoke(designOptsModel, false);
				OptionsOctogesimalFlagSetter.Invoke(designOptsModel, false);
				OptionsNonagesimalFlagSetter.Invoke(designOptsModel, false);
				OptionsCentesimalFlagSetter.Invoke(designOptsModel, false);
				OptionsDuocentesimalFlagSetter.Invoke(designOptsModel, false);
				OptionsTricentesimalFlagSetter.Invoke(designOptsModel, false);
				OptionsQuadricentesimalFlagSetter.Invoke(designOptsModel, false);
				OptionsQuincentesimalFlagSetter.Invoke(designOptsModel, false);
				OptionsSexcentesimalFlagSetter.Invoke(designOptsModel, false);
				OptionsSeptingentesimalFlagSetter.Invoke(designOptsModel, false);
				OptionsOctingentesimalFlagSetter.Invoke(designOptsModel, false);
				OptionsNongentesimalFlagSetter.Invoke(designOptsModel, false);
				OptionsMillesimalFlagSetter.Invoke(designOptsModel, false);
				OptionsFinalFlagSetter.Invoke(designOptsModel, false);
				OptionsClosingFlagSetter.Invoke(designOptsModel, false);
				OptionsTerminalFlagSetter.Invoke(designOptsModel, false);
			}

			// The writer receives this builder instance along with the filled options and a fixed
			// false argument.
			DetailedSectionWriter.Run(this, sb, model, designOptsModel, false);
		}
	}
}
