/*
 * Fills the shared 2D results data for a connection from the solver results. Execute first sets
 * the displayed property from the selected presentation. RefreshResults2D then picks the result
 * type and plasticity mode, gets the matching result provider, reads values element by element and
 * sets the scalar range. The order matters because FixedSpectrum reads the property set in the
 * first step. Buckling views read from the stability model when one is present; every other path
 * reads from the main analysis model. SetCheckLimits then copies the check levels, the yield-based
 * stress limit and the concrete block limits from the setup and the check results.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Service.Tools;

using CI.Common;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Material;
using GALVENO.StructModel.Structure;
using PrideZa.FemSolverAbstraction;
using SyneLin.ConnectionBuilder;

using AnalysisModel;
using ConModeler.Properties;

namespace ConModeler.ConnectionPlugIn.Service.Results
{
	/// <summary>
	/// Load results
	/// </summary>
	public class LoadResultsCommand : CommandBase
	{

		#region Constructors

		/// <summary>
		///	Construct
		/// </summary>
		public LoadResultsCommand()
        {
        }

		#endregion

		#region Overrides
		
		/// <summary>
		/// Exqute command
		/// </summary>
		/// <param name="parameter">operation parameter</param>
		public override void Execute(Object parameter)
		{ // load results from result manager into 2D results data

			// Any other parameter type is ignored without error.
			if (!(parameter is ResultsCommandArg))
				return;

			ResultsCommandArg arg = parameter as ResultsCommandArg;

			// The property must be set before the refresh, because FixedSpectrum tests it and the
			// provider receives it through ResultsSettings.
			SetActResultProp(arg);
			RefreshResults2D(arg);

		}

		#endregion Overrides

		#region Private methods

		/// <summary>
		/// Refresh results
		/// </summary>
		private void RefreshResults2D(ResultsCommandArg arg)
		{
			// With no analysis model nothing is read, though the property set by SetActResultProp
			// stays changed.
			if (arg.AnalysisModel == null)
				return;

			IResultsData resultData = arg.ResultsData;

			// Starts from elastic mode; only the stress check, strain check and foundation contact
			// strain branches below switch it to plastic.
			resultData.ResultsSettings.ResultsSettingsGlobal.PlasticityMode = PlasticityMode.Elastic;
			// The selection is rebuilt from scratch so elements from a previous call do not stay
			// selected.
			resultData.ResultsSettings.SelectionItemList.ClearUI(true);

			// Location comes from the drawing setup here, but the default non-buckling branch
			// below forces Elements.
			SetElementOrNode(arg.DrawSetup.ResultNodesElements, resultData);

			IList<IElement2D> allElements = new List<IElement2D>();
			if (arg.StructMembers2D != null)
			{
				foreach (IMember2D mem2D in arg.StructMembers2D)
				{
					// each member on connection contain just 1 element
					IElement2D elem2D = mem2D.Elements2D[0];
					// Only the first element of each member is selected and collected; allElements
					// drives every read loop below.
					resultData.ResultsSettings.SelectionItemList.AddItemToSelectionUI(elem2D);

					allElements.Add(elem2D);
				}
			}

			// Each presentation sets TypeResults on the shared settings and asks the solver
			// manager for a provider of that type. A null provider stops the refresh after the
			// values are cleared.
			IFemResultsProvider femResProvider = null;
			switch (arg.DrawSetup.SelectedPresentation)
			{
				case eSelectedPresentation.ForceX:
				case eSelectedPresentation.ForceY:
				case eSelectedPresentation.ForceXY:
				case eSelectedPresentation.MomentX:
				case eSelectedPresentation.MomentY:
				case eSelectedPresentation.MomentXY:
				case eSelectedPresentation.ShearX:
				case eSelectedPresentation.ShearY:
					resultData.ResultsSettings.TypeResults = TypeResults.Internal1D;
					femResProvider = arg.SolverManager.GetResultProvider(null, TypeResults.Internal1D);
					break;
				case eSelectedPresentation.StressUpXEl:
				case eSelectedPresentation.StressUpYEl:
				case eSelectedPresentation.StressUpXYEl:
				case eSelectedPresentation.StressBotXEl:
				case eSelectedPresentation.StressBotYEl:
				case eSelectedPresentation.StressBotXYEl:
				case eSelectedPresentation.StressShearXZEl:
				case eSelectedPresentation.StressShearYZEl:
					resultData.ResultsSettings.TypeResults = TypeResults.Internal2D;
					femResProvider = arg.SolverManager.GetResultProvider(null, TypeResults.Internal2D);
					break;
				case eSelectedPresentation.PlasticStrain:
				case eSelectedPresentation.PlasticStrainAndStrain:
					resultData.ResultsSettings.ResultsSettingsGlobal.PlasticityMode = PlasticityMode.Elastic;
					resultData.ResultsSettings.TypeResults = TypeResults.InternalStress;
					femResProvider = arg.SolverManager.GetResultProvider(null, TypeResults.InternalStress);
					break;
				case eSelectedPresentation.StressCheck:
					resultData.ResultsSettings.ResultsSettingsGlobal.PlasticityMode = PlasticityMode.Plastic;
					resultData.ResultsSettings.TypeResults = TypeResults.InternalStress;
					femResProvider = arg.SolverManager.GetResultProvider(null, TypeResults.InternalStress);
					break;
				case eSelectedPresentation.StressStrainCheck:
				case eSelectedPresentation.StrainCheck:
					resultData.ResultsSettings.ResultsSettingsGlobal.PlasticityMode = PlasticityMode.Plastic;
					resultData.ResultsSettings.TypeResults = TypeResults.InternalStress;
					femResProvider = arg.SolverManager.GetResultProvider(null, TypeResults.InternalStress);
					break;
				case eSelectedPresentation.FoundationStress:
					resultData.ResultsSettings.TypeResults = TypeResults.Stress;
					femResProvider = arg.SolverManager.GetResultProvider(null, TypeResults.Stress);
					break;
				case eSelectedPresentation.FoundationContactStrain:
					resultData.ResultsSettings.ResultsSettingsGlobal.PlasticityMode = PlasticityMode.Plastic;
					resultData.ResultsSettings.TypeResults = TypeResults.Stress;
					femResProvider = arg.SolverManager.GetResultProvider(null, TypeResults.Stress);
					break;
				case eSelectedPresentation.NormalizedDeflection:
					// Normalized deflection is stored as BuckledShape but read through the
					// DeformedShape provider, like the LBA default below.
					resultData.ResultsSettings.TypeResults = TypeResults.BuckledShape;
					femResProvider = arg.SolverManager.GetResultProvider(null, TypeResults.DeformedShape);
					break;
				case eSelectedPresentation.ContactStress:
					resultData.ResultsSettings.TypeResults = TypeResults.Contact;
					femResProvider = arg.SolverManager.GetResultProvider(null, TypeResults.Contact);
					break;
				default:
					// Displacement and rotation presentations, and any presentation not listed
					// above, land here. The analysis type then decides between buckled and
					// deformed shape.
					if (arg.DrawSetup.AnalysisType.AnalysisType == SolverAnalysisType.LBA)
					{
						// Buckling mode shape
						resultData.ResultsSettings.TypeResults = TypeResults.BuckledShape;
						femResProvider = arg.SolverManager.GetResultProvider(null, TypeResults.DeformedShape);
					}
					else
					{
						resultData.ResultsSettings.ResultsSettingsGlobal.Location = Results2DLocation.Elements;
						resultData.ResultsSettings.TypeResults = TypeResults.DeformedShape;
						femResProvider = arg.SolverManager.GetResultProvider(null, TypeResults.DeformedShape);
					}

					break;
			}

			// Values are cleared before the provider check, so a missing provider leaves the
			// results empty rather than stale.
			resultData.ClearValues();
			if (femResProvider == null)
			{
				return;
			}
			IList<int> soilSubsoilIds = null;
			// Subsoil IDs are gathered only for Stress results, that is the foundation
			// presentations. For every other type the list stays null and no element is emptied by
			// it.
			if (resultData.ResultsSettings.TypeResults == TypeResults.Stress)
			{
				soilSubsoilIds = new List<int>();
				// MapSubsoil values are flattened, e.g. lists {3,4} and {7} give 3, 4, 7.
				foreach (IList<int> ids in arg.AnalysisModel.MapSubsoil.Values)
				{
					foreach (int id in ids) 
						soilSubsoilIds.Add(id);
				}
			}


			// The provider takes the same settings object, including the property and type chosen
			// above, and drops its temporary results before reading.
			femResProvider.ResultsSettings = resultData.ResultsSettings;
			femResProvider.ClearTemporaryResultsInProvider();

			// Buckling views use the stability model. If that model is null, control falls through
			// to the main model path, which passes 0 as the table argument.
			if (arg.DrawSetup.SelectedPresentation == eSelectedPresentation.NormalizedDeflection || arg.DrawSetup.AnalysisType.AnalysisType == SolverAnalysisType.LBA)
			{ // buckling mode shape
				if (arg.AnalysisModelForStability != null)
				{ // button related, set up analysis must be completed
					femResProvider.ReadResultsConnection(resultData.ResultsSettings, arg.AnalysisModelForStability, arg.SolverManager);

					// Defaults to 1 when no check setup is given; otherwise the table chosen in
					// the check setup is used.
					int bucklingTable = 1;
					if (arg.CheckSetup != null)
						bucklingTable = arg.CheckSetup.ActualItemBucklingTable;

					resultData.NodesDxyz = femResProvider.NodesDxyzConnection(arg.AnalysisModelForStability, arg.SolverManager, bucklingTable);

					foreach (IElement2D el2D in allElements)
					{
						resultData.ReadDataFromAnalysisModel(el2D, arg.AnalysisModelForStability, femResProvider);
						// Elements outside the subsoil lists are reset to empty after their values
						// are read.
						if (soilSubsoilIds != null && !soilSubsoilIds.Contains(el2D.Id))
						{ // element not contain soil or subSoil
							resultData.ReadElement2DResultsConnectionEmpty(el2D);
						}
					}

					// This path normalizes by the nodal deflections and skips the fixed spectrum,
					// then sets the check limits and returns.
					resultData.Normalize(resultData.NodesDxyz);
					resultData.SetScalarLimits();
					SetCheckLimits(arg, resultData);
					return;
				}
			}

			// Main model path, used for all non-buckling views and for buckling views without a
			// stability model.
			femResProvider.ReadResultsConnection(resultData.ResultsSettings, arg.AnalysisModel, arg.SolverManager);

			resultData.NodesDxyz = femResProvider.NodesDxyzConnection(arg.AnalysisModel, arg.SolverManager, 0);

			// Contact element IDs are needed only by AddSetEmpty when ContactStress is shown.
			IList<int> contactIds = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetContactList(arg.AnalysisModel);

			foreach (IElement2D el2D in allElements)
			{
				// The range is saved before each element is read so it can be restored for weld
				// elements.
				double maxValue = resultData.MaxValue;
				double minValue = resultData.MinValue;
				
				resultData.ReadDataFromAnalysisModel(el2D, arg.AnalysisModel, femResProvider);
				
				if (soilSubsoilIds != null && !soilSubsoilIds.Contains(el2D.Id))
				{ // element not contain soil or subSoil
					resultData.ReadElement2DResultsConnectionEmpty(el2D);
				}
				AddSetEmpty(el2D, resultData, contactIds, arg.DrawSetup.SelectedPresentation);

				// elastic limit must be set on weld elements
				if (arg.AnalysisModel.MapWeldElements.ContainsKey(el2D.Id) &&
					resultData.ResultsSettings.ResultsSettingsGlobal.PlasticityMode == PlasticityMode.Plastic)
				{
					// Restoring the saved range keeps weld element values out of the scalar range
					// in plastic mode. E.g. a range of 0 to 300 stays 0 to 300 even if reading a
					// weld element raised the maximum to 420.
					resultData.MaxValue = maxValue;
					resultData.MinValue = minValue;
				}
			} // end of loop through elements

			// Only for elastic InternalStress results with ActResultsProp.magnitude equal to 1 is
			// the range maximum replaced by a material-based value instead of the read values.
			if (FixedSpectrum(resultData))
			{
				SetFixedSpectrum(resultData, arg.AnalysisModel);
			}

			// Called last because LimitEffectiveAreaStress is derived from the final MaxValue.
			SetCheckLimits(arg, resultData);
		}

		/// <summary>
		/// Set check levels and stress limits from the connection setup
		/// </summary>
		private void SetCheckLimits(ResultsCommandArg arg, IResultsData resultData)
		{
			// Copies check levels and plastic strain limits from the connection setup, then
			// derives the stress limits. ConnectionAnalysisSetup must not be null here.
			IConnectionSetup connAnSetup = arg.ConnectionAnalysisSetup;

			resultData.WarnCheckLevel = connAnSetup.WarnCheckLevel;
			resultData.OptimalCheckLevel = connAnSetup.OptimalCheckLevel;
			resultData.LimitPlasticStrain = connAnSetup.LimitPlasticStrain;
			resultData.WarnPlasticStrain = connAnSetup.WarnPlasticStrain;

			resultData.LimitStress100Per = ConnectionModelHelper.MaterialMinFy(arg.ConnectionModel);
			
			// Both stay 0 unless a concrete block check result is found.
			double sigmaAv = 0.0;
			double fjd = 0.0;
			GetLimitsConcreteBlock(arg, ref sigmaAv, ref fjd);

			resultData.EffectiveAreaStress = sigmaAv;
			// Scaled from the current range maximum, e.g. MaxValue 20 and coefficient 0.5 give 10.
			resultData.LimitEffectiveAreaStress = resultData.MaxValue * connAnSetup.EffectiveAreaStressCoeff;
			resultData.LimitEffectiveAreaStress100Per = fjd;
		}

		/// <summary>
		/// For the contact stress view, each element not in the contact list is reset to empty
		/// results; other views leave the element untouched.
		/// </summary>
		private void AddSetEmpty(IElement2D elem, IResultsData resData, IList<int> contacList, eSelectedPresentation selectedPresentation)
		{
			if (selectedPresentation == eSelectedPresentation.ContactStress)
			{
				if (!contacList.Contains(elem.Id))
					resData.ReadElement2DResultsConnectionEmpty(elem);
			}
		}

		/// <summary>
		/// Sets MaxValue to the largest limit among non-weld, non-dissipative nonlinear materials.
		/// That limit is the last Y of the material's diagram when TID is positive and found,
		/// otherwise material.Limit. E.g. limits 235 and 355 plus a diagram ending at Y 400 give
		/// 400. With no qualifying material MaxValue stays 0, and MinValue is left as read.
		/// </summary>
		private void SetFixedSpectrum(IResultsData resData, IAnalysisModel analysisModel)
		{
			// ToDictionary throws if two diagrams share an ID.
			var materialsDict = analysisModel.MaterialsDiagram.ToDictionary(b => b.ID, b => b);

			resData.MaxValue = 0;
			foreach (IMaterialNonlinearity material in analysisModel.MaterialsNel)
			{
				if (!analysisModel.MaterialsNelWelds.Contains(material) && !material.Dissipative)
				{
					if (material.TID > 0)
					{
						// A positive TID without a matching diagram contributes nothing; Limit is
						// not used in its place.
						if (materialsDict.TryGetValue(material.TID, out var materialDiagram))
						{
							// Last() requires at least one point in the diagram.
							var val = materialDiagram.Values.Last().Y;
							if (resData.MaxValue < val)
								resData.MaxValue = val;
						}
					}
					else if (resData.MaxValue < material.Limit)
						resData.MaxValue = material.Limit;
				}
			}
		}

		/// <summary>
		/// True only for elastic InternalStress results, which come from the PlasticStrain and
		/// PlasticStrainAndStrain presentations, with magnitude 1 in the active property.
		/// </summary>
		private bool FixedSpectrum(IResultsData resData)
		{
			// fixed spectrum for element
			return resData.ResultsSettings.ResultsSettingsGlobal.PlasticityMode == PlasticityMode.Elastic &&
				resData.ResultsSettings.TypeResults == TypeResults.InternalStress &&
				resData.ResultsSettings.ActResultsProp.magnitude == 1;
		}

		/// <summary>
		/// Set the actual presentation propert as force, stress or deflection
		/// </summary>
		/// <param name="arg"></param>
		private void SetActResultProp(ResultsCommandArg arg)
		{
			// Each presentation maps to a new ResultsProperty built with one of the converters
			// below, which are created once per call. A presentation with no case leaves the
			// previous property in place.
			IResultsData resultData = arg.ResultsData;
			ForceConverter iKNConverter = new ForceConverter();
			DeflectConverter millimeterConverter = new DeflectConverter();
			StressConverter iStressConverter = new StressConverter();
			StrainConverter strainConverter = new StrainConverter();
			CheckValueConverter checkConverter = new CheckValueConverter();
			switch (arg.DrawSetup.SelectedPresentation)
			{
				//displacements
				case eSelectedPresentation.DisplacementX:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("ux", "Ux", 0, millimeterConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.DisplacementY:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("uy", "Uy", 1, millimeterConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.DisplacementZ:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("uz", "Uz", 2, millimeterConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.DisplacementXYZ:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("uxyz", Resources.Usum, 6, millimeterConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.RotationX:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("rx", "rx", 3, millimeterConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.RotationY:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("ry", "ry", 4, millimeterConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.RotationZ:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("rz", "rz", 5, millimeterConverter, 1.0f, GraphDirection.LocalElement);
					break;
				//step from 6 to 21 do not have any sense because model check discretize according to ResultValue struct
				//internal forces
				case eSelectedPresentation.ForceX:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("nx", "nx", 0, iKNConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.ForceY:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("ny", "ny", 1, iKNConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.ForceXY:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("nxy", "nxy", 2, iKNConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.MomentX:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("mx", "mx", 3, iKNConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.MomentY:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("my", "my", 4, iKNConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.MomentXY:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("mxy", "mxy", 5, iKNConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.ShearX:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("vx", "vx", 6, iKNConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.ShearY:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("vy", "vy", 7, iKNConverter, 1.0f, GraphDirection.LocalElement);
					break;
				//stresses
				case eSelectedPresentation.StressUpXEl:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("sigma x up", "sigma up", 0, iStressConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.StressUpYEl:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("sigma y up", "sigma y up", 1, iStressConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.StressUpXYEl:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("sigma xy up", "sigma xy up", 2, iStressConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.StressBotXEl:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("sigma x bottom", "sigma bottom", 3, iStressConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.StressBotYEl:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("sigma y bottom", "sigma y bottom", 4, iStressConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.StressBotXYEl:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("sigma xy bottom", "sigma xy bottom", 5, iStressConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.StressShearXZEl:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("tau xz", "tau xz", 6, iStressConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.StressShearYZEl:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("tau yz", "tau yz", 7, iStressConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.PlasticStrain:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("Plastic strain", Resources.PlasticStrainLegend, 0, strainConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.StressStrainCheck:
				case eSelectedPresentation.StrainCheck:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("Strain check", Resources.StrainCheck, 0, checkConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.PlasticStrainAndStrain:
                    resultData.ResultsSettings.ActResultsProp = new ResultsProperty("Equivalent stress", Resources.EquivalentStress, 1, iStressConverter, 1.0f, GraphDirection.LocalElement);
                    break;
				case eSelectedPresentation.StressCheck:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("Stress check", Resources.StressCheck, 1, iStressConverter, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.FoundationStress:
				case eSelectedPresentation.FoundationContactStrain:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("Stress in concrete", Resources.FondationStress, 0, iStressConverter, 0.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.NormalizedDeflection:
					// Normalized deflection is the only case built with a null converter.
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("Normalized deflection", Resources.NormDeflection, 1, null, 1.0f, GraphDirection.LocalElement);
					break;
				case eSelectedPresentation.ContactStress:
					resultData.ResultsSettings.ActResultsProp = new ResultsProperty("Contact stress", Resources.ContactStress, 0, iStressConverter, 0.0f, GraphDirection.LocalElement);
					break;
			}
		} // end of mehod SetActResultProp

		/// <summary>
		/// Any value other than Nodes selects Elements.
		/// </summary>
		private void SetElementOrNode(eResultNodesElements valuesNodes, IResultsData resultData)
		{
			// Choosing Nodes sets location Nodes and the other choice sets Elements.
			if (valuesNodes == eResultNodesElements.Nodes)
			{ // set nodes results
				resultData.ResultsSettings.ResultsSettingsGlobal.Location = Results2DLocation.Nodes;
			}
			else
			{ // set elements results 
				resultData.ResultsSettings.ResultsSettingsGlobal.Location = Results2DLocation.Elements;
			}
		} // end of method SetElementOrNodes

		private void GetLimitsConcreteBlock(ResultsCommandArg arg, ref double sigmaAverage, ref double sigmaFjd)
		{
			// Limits are read only when check results hold concrete blocks, GetIsDataBp returns
			// true for the model, and an entry with key 1 exists. Otherwise the ref values keep
			// what the caller passed.
			if (arg.ConnectionCheckResults != null && arg.ConnectionCheckResults.ConcreteBlocks != null &&
				ConnectionModelHelper.GetIsDataBp(arg.ConnectionModel) &&
				arg.ConnectionCheckResults.ConcreteBlocks.TryGetValue(1, out ConcreteBlockCheckResData result))
			{
				sigmaAverage = result.AverageStress;
                sigmaFjd = result.Fjd;
				// An Fjd below 0.001, e.g. 0, is treated as not set and Fck is used instead.
				if (result.Fjd < 0.001) {
					sigmaFjd = result.Fck;
                }
			}
		}

		#endregion Private methods

	} // end of class LoadResultsCommand
} // end of namespace ConModeler.ConnectionPlugIn.Service.Results
