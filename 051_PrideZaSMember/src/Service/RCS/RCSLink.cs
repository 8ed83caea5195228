/*
 * Runs a concrete section check as a hidden project for a set of reinforced design members and
 * records the outcome. RunHiddenRcs builds the project with CreateRcsProject, which fills a
 * CheckPositionMap linking check members to section regions and positions, then solves it.
 * SaveResult turns the per-extreme results into one concrete check result per check member in the
 * check result storage. If that succeeds, SaveRcsData writes the project and its results into the
 * substructure's directory; otherwise DeleteRcsData leaves that directory empty.
 * UpdateCodeEc2SetupBySetting swaps concrete settings in and out of a code setup, and
 * LoadRcsResultData reads stored results back into a project.
 */
namespace PrideZa.SMember.Service.RCS
{
	using CI.ApplicationSettings.Concrete;
	using CI.Common.CalculationControl;
	using CI.Common.UnitConverters;
	using GALVENO.Concrete.SingleCheckProject;
	using GALVENO.Concrete.SingleCheckProject.Builder;
	using GALVENO.Concrete.SingleCheckProject.Protocol;
	using CI.DataModel;
	using CI.ProjectData;
	using GALVENO.Results.Checks;
	using GALVENO.Services.CheckResults;
	using GALVENO.Services.Common;
	using GALVENO.Services.Common.ServiceOne;
	using GALVENO.Services.Concrete.ReinforcedSection;
	using GALVENO.Services.Concrete.ServicePoint;
	using GALVENO.Services.Concrete.ServicePoint.Results;
	using GALVENO.Services.MemberData.Concrete;
	using GALVENO.Services.NonConformity;
	using GALVENO.Services.Setup.Concrete.Ec2;
	using GALVENO.StructModel.Loading;
	using GALVENO.StructModel.Structure;
	using SyneLin;
	using PrideZa.Diagnostics;
	using PrideZa.SMember.Logging;
	using PrideZa.Structure.Results;
	using PrideZa.Structure.Services.RCS;
	using static global::StructuralModelTools.Reinforcement3DOperations;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Threading;

	public static partial class RCSLink
	{
		/// <summary>
		/// One logger shared by every method of this static class, obtained once when the type is
		/// initialized.
		/// </summary>
		private static readonly IIdeaLogger ideaLogger = LoggerFactory.GetLogger(Items.SMemberString);

		/// <summary>
		/// If all design member codes are the same, we can do one check for all.
		/// </summary>
		/// <param name="ideaProject">Project.</param>
		/// <param name="serviceInputParam">Service input parameters.</param>
		/// <param name="systemLengthProvider">Model length provider, already constructed or null.</param>
		/// <param name="femResults">Fem results, already constructed.</param>
		/// <param name="designMembers">Selected members in model.</param>
		/// <param name="substructure">Parent of design members.</param>
		/// <param name="appSettings">Application settings.</param>
		/// <param name="progress">Optional progress delegate.</param>
		/// <returns>Success of creating of hidden project.</returns>
		public static bool RunHiddenRcs(IIdeaProject ideaProject,
				IServiceInputParam serviceInputParam, ISystemLengthProvider systemLengthProvider,
				FemResults femResults, IList<IReinforcedDesignMember> designMembers,
				ISubStructure substructure, IAppSettings appSettings, Action<double, string> progress = null)
		{
			ideaLogger.LogDebug("Starting RCS calculation");
			// Both items start as null so the finally block can run even if CreateRcsProject
			// throws before setting its out value; UpdateCodeEc2SetupBySetting does nothing when
			// either argument is null.
			Tuple<IConcreteSettings, IConcSetupECEN> concSettingsConcSetup = new Tuple<IConcreteSettings, IConcSetupECEN>(null, null);
			try
			{
				InitializeStandards();

				SingleCheckProject project = null;
				CheckPositionMap checkPositionMap = new CheckPositionMap();
				bool success = false;
				// When no provider is passed in, a default one is built with every buckling and
				// torsional length computation turned off.
				if (systemLengthProvider == null)
				{
					systemLengthProvider = CreateSystemlengthProvider(serviceInputParam);
				}

				//// RCS convert
				project =
					CreateRcsProject(
						serviceInputParam,
						designMembers,
						substructure,
						systemLengthProvider,
						femResults,
						checkPositionMap,
						appSettings,
						out concSettingsConcSetup,
						progress) as SingleCheckProject;
				CalulationStatusImpl calculationControl = new CalulationStatusImpl();
				// The design options come from the design members themselves, so the solver runs
				// with the members' own options.
				calculationControl.OptionsStorage = DesignOptionsFromDesignMembers(designMembers);
				success = SolveRcsProject(project, calculationControl, progress);
				// The path is computed whether or not solving succeeded, but it is only used on
				// the success branch, which either writes to it or empties it.
				string rcsPath = Path.Combine(RcsSupport.GetSubstructureDirectory(ideaProject.WorkingDirectory, substructure.Id), Items.RcsDirectoryName);
				if (success)
				{
					//// Project has results
					success = SaveResult(project, serviceInputParam, checkPositionMap);

					//// Save project
					if (success)
					{
						SaveRcsData(project, serviceInputParam, rcsPath, RcsSupport.GetSubstructureGuid(substructure.Id));
					}
					else
					{
						// Removes and recreates the directory, so files from an earlier run cannot
						// be taken for results of this run.
						DeleteRcsData(rcsPath);
					}

					ideaLogger.LogDebug("Completed RCS calculation");
				}
				else
				{
					ideaLogger.LogDebug("RCS calculation not completed");
				}

				return success;
			}
			catch (Exception ex)
			{
				// Only the original message is carried into the new exception, and the finally
				// block runs after this throw.
				throw new Exception(ex.Message);
			}
			finally
			{
				// Writes the concrete settings returned by CreateRcsProject into the code setup
				// returned with them, whether the run succeeded, failed or threw.
				UpdateCodeEc2SetupBySetting(concSettingsConcSetup.Item2, concSettingsConcSetup.Item1);
			}
		}

		/// <summary>
		/// Reads all design member results from Fem results.
		/// </summary>
		/// <param name="dmw">DMW.</param>
		/// <param name="lcs">Load case list.</param>
		/// <param name="femResults">Fem results.</param>
		/// <returns>List of Load cases and member results.</returns>
		private static IList<Tuple<IStructureLoadCase, IList<Member1DResult>>> ReadAllDesignMemberResults(DesignMemberWrapper dmw, IList<IStructureLoadCase> lcs, FemResults femResults)
		{
			// The result is empty when femResults is null or when neither source of results below
			// is usable.
			List<Tuple<IStructureLoadCase, IList<Member1DResult>>> designMemberResults = new List<Tuple<IStructureLoadCase, IList<Member1DResult>>>();
			string modelId;
			AnalysisModel.ISolverStatus status;

			if (femResults == null)
			{
				return designMemberResults;
			}

			AnalysisModel.IAnalysisModel aa = null;
			IDictionary<int, string> modelPerLoadCase = null;

			// The model ids per load case together with AnalysisModel take priority; ResultsData
			// with ResultsOnBarsAnalytical is the fallback. Both the map and the model must come
			// from the same branch.
			if (femResults.ModelIdPerLoadCase?.Count > 0 && femResults.AnalysisModel != null)
			{
				modelPerLoadCase = femResults.ModelIdPerLoadCase;
				aa = femResults.AnalysisModel;
			}
			else if (femResults.ResultsData?.Count > 0 && femResults.ResultsOnBarsAnalytical != null)
			{
				modelPerLoadCase = femResults.ResultsData;
				aa = femResults.ResultsOnBarsAnalytical;
			}

			if (modelPerLoadCase == null)
			{
				return designMemberResults;
			}

			// A load case is skipped when it has no model id or its internal forces cannot be
			// read, so the result can hold fewer entries than lcs.
			foreach (var loadCase in lcs)
			{
				if (modelPerLoadCase.TryGetValue(loadCase.Id, out modelId))
				{
					//// Read all design members results
					aa.CurrentModelId = modelId;
					if (aa.CanReadInternalForces(out status))
					{
						using (ResultHelper resultHelper = aa.GetResultHelper())
						{
							var members1DRes = new List<Member1DResult>();
							// Only design members that implement IMember1D are read, and their
							// results keep the order of DesignMembers.
							foreach (IMember1D iMember in dmw.DesignData.DesignMembers.OfType<IMember1D>())
							{
								members1DRes.Add(resultHelper.GetMember1DResult(iMember));
							}

							designMemberResults.Add(Tuple.Create(loadCase, (IList<Member1DResult>)members1DRes));
						}
					}
				}
			}

			return designMemberResults;
		}

		/// <summary>
		/// Creates new instance of project.
		/// </summary>
		/// <param name="serviceInputParam">Service input param.</param>
		/// <returns>Project.</returns>
		private static SingleCheckProject CreateProject(IServiceInputParam serviceInputParam)
		{
			// The modeler asks for two functions, the cost importance indicator first and then the
			// section check.
			RcsModeler rcsModeler = new RcsModeler
			{
				RcsFunctions = new List<RcsFuncion> { RcsFuncion.costImportanceIndicator },
			};
			rcsModeler.RcsFunctions.Add(RcsFuncion.checkSection);

			SingleCheckProject project = ExecutionService.CreateEmptyProject(
				serviceInputParam.ProjectData.Model,
				rcsModeler,
				serviceInputParam.ProjectData.MaterialManager,
				false);
			// The settings of the empty project are checked once, straight after it is created.
			project.CheckSelectedParameters(false, null, false, true);

			return project;
		}

		/// <summary>
		/// Removes duplicate reinforced sections. rs is returned if it is already in listrf;
		/// otherwise any listed section with the same reinforcement over all bar types is returned
		/// in its place. Only a new reinforcement is added to contRS under the current reinfId,
		/// which is then incremented. For example, with reinfId 5 the section gets id 5 and reinfId
		/// becomes 6.
		/// </summary>
		private static IReinforcedSection SetReinforcedSection(IReinforcedSection rs, IList<IReinforcedSection> listrf, IContainer<IReinforcedSection> contRS, ref int reinfId)
		{
			if (listrf.Contains(rs))
			{
				return rs;
			}

			foreach (IReinforcedSection newrs in listrf)
			{
				if (rs.IsSameReinforcement(newrs, BarType.All))
				{
					return newrs;
				}
			}

			contRS.Add(rs, reinfId++);
			listrf.Add(rs);
			return rs;
		}

		/// <summary>
		/// Creates section, sets reinforcement and gets its internal extremes.
		/// </summary>
		/// <param name="serviceInputParam">Service input param.</param>
		/// <param name="project">Project.</param>
		/// <param name="checkMember">Check member.</param>
		/// <param name="desMember">Design member.</param>
		/// <param name="reinforcedRegion">Region.</param>
		/// <param name="reinfSection">Reinforced section.</param>
		/// <param name="builderNonconformity">Nonconformities.</param>
		/// <returns>Section data with internal extremes.</returns>
		private static ISingleCheckSection CreateStandardSectionData1D(
			IServiceInputParam serviceInputParam,
			SingleCheckProject project,
			GALVENO.StructModel.Structure.ICheckMember checkMember,
			DesignMemberWrapper desMember,
			ReinforcedSectionRegion reinforcedRegion,
			IReinforcedSection reinfSection,
			NonConformityImportBuilder builderNonconformity)
		{
			IConcreteMemberData memberData;
			// A check member without concrete member data gets default beam data, which is
			// attached to it so later calls find it there.
			if (!((IMemberAttributes)checkMember).GetAttribute(out memberData))
			{
				memberData = project.ParamsCreator.GetDefaultMemberData(Member1DType.beam, null, 3.0, desMember.DesignData);
				checkMember.SetAttribute(memberData);
			}

			//// Reinforced section
			ISingleCheckSection secData = project.SClass.CreateSingleCheckSection();
			secData.SetIdAndSectionLineIdBy(checkMember);
			// The first section document setting in the model is used; when the model has none, a
			// new one with the default node name is created.
			ISectionDocumentSetting section = serviceInputParam.ProjectData.Model.GetContainer<ISectionDocumentSetting>().FirstOrDefault();
			if (section == null)
			{
				section = project.SClass.CreateSectionDocumentSetting();
				section.AddId(GlobalConstants.NODE_NAME_DEFAULT);
			}

			GLConverter converter = GLConverter.Instance;
			// The section's position along the member and its eccentricity are the region's
			// minimum global X and Z.
			double positionX = reinforcedRegion.GlobalMinX;
			double eccentricity = reinforcedRegion.GlobalMinZ;
			// Region coordinates in millimetres are scaled by the member's length factor. For
			// example, with a LengthFactor of 0.001 an X of 1500 becomes 1.5.
			if (reinforcedRegion.IsInMm)
			{
				positionX *= desMember.LengthFactor;
				eccentricity *= desMember.LengthFactor;
			}

			// The name combines the member name, the converted position, the eccentricity and the
			// position again with the length unit parameter, all formatted in the current thread
			// culture.
			secData.Name = string.Format(
				Items.SectionNameFormat,
				checkMember.Name,
				converter.Convert(positionX, typeof(double), null, Thread.CurrentThread.CurrentCulture),
				converter.Convert(eccentricity, typeof(double), null, Thread.CurrentThread.CurrentCulture),
				converter.Convert(positionX, typeof(double), Items.LengthUnitParameter, Thread.CurrentThread.CurrentCulture));

			secData.SectionDocumentSettings.Add(section);
			secData.ReinforcedSection = reinfSection;
			ShapeType shapeType = reinfSection.ShapeType;
			// The member's code setup is set on the section before its reinforcement is completed
			// with extremes and the section is recalculated, so those steps run with that setup.
			reinfSection.CodeSetup = memberData.CodeSetup;
			reinfSection.CompleteReinforceWithExtremes(project.ConModel, null, shapeType, true);
			secData.Settings.Update();
			secData.Recalculate();
			// A reinforced section may be shared between several sections, so each call on a
			// section that already has a name appends another position suffix to it.
			if (string.IsNullOrEmpty(reinfSection.Name))
			{
				reinfSection.Name = secData.Name;
			}
			else
			{
				reinfSection.Name = reinfSection.Name + string.Format(
					Items.SectionSuffixFormat,
					converter.Convert(positionX, typeof(double), null, Thread.CurrentThread.CurrentCulture),
					converter.Convert(eccentricity, typeof(double), null, Thread.CurrentThread.CurrentCulture),
					converter.Convert(positionX, typeof(double), Items.LengthUnitParameter, Thread.CurrentThread.CurrentCulture));
			}

			return secData;
		}

		/// <summary>
		/// Saves result in project to model.
		/// </summary>
		/// <param name="project">Project with results.</param>
		/// <param name="serviceInputParam">Service input param.</param>
		/// <param name="checkPositionMap">Check position map.</param>
		/// <returns>True if any check result was stored.</returns>
		public static bool SaveResult(IModel project, IServiceInputParam serviceInputParam, CheckPositionMap checkPositionMap)
		{
			SingleCheckProject singleCheckProject = project as SingleCheckProject;
			bool finalSuccess = false;
			foreach (IModelItem checkMember in checkPositionMap.CheckMembers)
			{
				// Regions are ordered by their minimum global X, so later passes walk the member
				// from start to end.
				List<ReinforcedSectionRegionBase> regions = checkPositionMap.GetPositions(checkMember)
					.OfType<ReinforcedSectionRegionBase>()
					.OrderBy(p => p.GlobalMinX)
					.ToList();
				// The first pass only validates. Every extreme of every position must have a
				// result provider and an overall check holding at least one check. The first
				// failure stops all three loops.
				bool success = true;

				//// All zones of section must have results
				for (int i = 0; i < regions.Count; i++)
				{
					foreach (SingleCheckSectionPosition position in checkPositionMap.GetPositions(checkMember, regions[i]))
					{
						// Each position's section data must be an ISectionBase with a list of
						// extremes.
						foreach (ISectionExtremeBase extreme in (position.SectionData as ISectionBase)?.Extremes)
						{
							IResultInSectionProvider provider = singleCheckProject.ResListCont.GetResultInSectionProvider(extreme, false);
							if (provider == null)
							{
								success = false;
								break;
							}

							IConcreteMemberData memberData = ((IMemberAttributes)extreme.MemberInSection).GetAttribute<IConcreteMemberData>();
							// These settings differ from those built in the second pass only in
							// the last argument, which is false here and true there.
							ResultProviderSettings resVarSetting = SingleCheckProject.GetResultProviderSettings(
								memberData.CheckSettings,
								singleCheckProject.ProjectSettings,
								singleCheckProject.CodeParams,
								memberData.CodeSetup,
								position.SectionData is IStagedSection,
								extreme.Settings.IsCorr2002,
								false,
								false);

							ResOverallCheck overallCheck = provider.GetResult(resVarSetting, true) as ResOverallCheck;
							if (overallCheck != null && overallCheck.Checks.Count != 0)
							{
								continue;
							}

							success = false;
							break;
						}

						if (!success)
						{
							break;
						}
					}

					if (!success)
					{
						break;
					}
				}

				// Any stored result for this member under the concrete check GUID and load case 1
				// is removed whether or not validation passed, so a member that fails validation
				// is left with no stored result.
				ICheckResultStorage crs = serviceInputParam.GetCheckResultStorage();
				ICheckResult1DKey check =
					crs.GetCheckId(RcsSupport.ResConcreteCheckGUID,
					checkMember,
					new LoadCase { Id = 1 });
				if (check != null)
				{
					serviceInputParam.GetCheckResultStorage().DeleteResult(check);
				}

				// The second pass builds a single result under load case 1 and adds one zone
				// result for each zone position that produced a check.
				if (success)
				{
					ICheckResult1D checkResult = new ConcreteCheckResult(checkMember, new LoadCase { Id = 1 }, RcsSupport.ResConcreteCheckGUID);
					for (int resSection = 0; resSection < regions.Count; resSection++)
					{
						foreach (SingleCheckSectionPosition position in checkPositionMap.GetPositions(checkMember, regions[resSection]))
						{
							// Only zone positions add to the result; other kinds of position are
							// passed over here.
							SingleCheckSectionZonePosition zonePosition = position as SingleCheckSectionZonePosition;
							if (zonePosition != null)
							{
								IList<IResultCheckBase> checks = new List<IResultCheckBase>();
								// Maps each kept combination check to the condition index recorded
								// for its combination in the extreme attribute.
								IDictionary<IResultCheckBase, int> memberLevelConditionIndexes = new Dictionary<IResultCheckBase, int>();
								foreach (ISectionExtremeBase extreme in (position.SectionData as ISectionBase)?.Extremes)
								{
									SectionExtremeAttribute extremeAttribute = ((IMemberAttributes)extreme).GetAttribute<SectionExtremeAttribute>();
									IConcreteMemberData memberData = ((IMemberAttributes)extreme.MemberInSection).GetAttribute<IConcreteMemberData>();
									ResultProviderSettings resVarSetting = SingleCheckProject.GetResultProviderSettings(
										memberData.CheckSettings,
										singleCheckProject.ProjectSettings,
										singleCheckProject.CodeParams,
										memberData.CodeSetup,
										position.SectionData is IStagedSection,
										extreme.Settings.IsCorr2002,
										false,
										true);

									IResOneCombiBase result2d = null;
									IResultInSectionProvider provider = singleCheckProject.ResListCont.GetResultInSectionProvider(extreme, false);
									if (provider != null)
									{
										result2d = provider.GetResult(resVarSetting, false) as IResOneCombiBase;
										if (extremeAttribute != null)
										{
											// The loop runs over a copy, so list checks with no
											// entries can be removed from Checks inside it.
											foreach (IResOneCombiBase item in (result2d as ResOverallCheck).Checks.ToList())
											{
												IResListChecks listChecks = item as IResListChecks;
												if (listChecks != null && (listChecks.Checks == null || listChecks.Checks.Count < 1))
												{
													(result2d as ResOverallCheck).Checks.Remove(item);
													continue;
												}

												// A combination with no entry in the extreme
												// attribute stays in the result but gets no
												// condition index.
												ISectionExtremeAttributeCombi attr = extremeAttribute.GetCombination(item.CombinationId);
												if (attr != null)
												{
													memberLevelConditionIndexes.Add(item, attr.ConditionIndex);
												}
											}
										}

										if (result2d != null)
										{
											checks.Add(result2d);
										}
									}
								}

								// Picks the zone's result with FirstFailedCheck from the overall
								// checks; when it returns null, the zone adds no zone result.
								IResultCheckBase zoneResult = checks.OfType<ResOverallCheck>().FirstFailedCheck();
								if (zoneResult != null)
								{
									ConcreteZoneCheckResult res = CreateResult(zonePosition.GlobalMinZ, zonePosition.GlobalMinY, zoneResult, position.SectionData.Id, memberLevelConditionIndexes);
									checkResult.AddZoneResult(res);
								}
							}
						}
					}

					serviceInputParam.GetCheckResultStorage().AddCheckResult(checkResult);
					// True once any check member has a stored result, even if others failed.
					finalSuccess = true;
				}
			}

			// The storage is saved once, after all members, including when no result was added.
			serviceInputParam.GetCheckResultStorage().Save();
			return finalSuccess;
		}

		/// <summary>
		/// Loads results from RCS project.
		/// </summary>
		/// <param name="project">Project to load the results into.</param>
		/// <param name="serviceInputParam">Service input parameter.</param>
		/// <param name="path">Directory of RCS project.</param>
		/// <param name="guid">Design member guid.</param>
		public static void LoadRcsResultData(IModel project, IServiceInputParam serviceInputParam, string path, Guid guid)
		{
			SingleCheckProject singleCheckProject = project as SingleCheckProject;

			// A missing directory means nothing was saved for this member, so the project is left
			// unchanged.
			if (!Directory.Exists(path))
			{
				return;
			}

			string fileName = Path.Combine(path, Items.RcsConFileName);
			// The GUID is set on the project before its results are restored from the file under
			// that same GUID.
			singleCheckProject.SetGuid(guid);
			singleCheckProject.ResListCont.RestoreAllResults(fileName, guid, true);
		}

		/// <summary>
		/// Saves connection also project to location from RCS config file.
		/// </summary>
		/// <param name="project">Service project.</param>
		/// <param name="serviceInputParam">Service input param.</param>
		/// <param name="path">Directory of RCS project.</param>
		/// <param name="guid">Design member guid.</param>
		public static void SaveRcsData(IModel project, IServiceInputParam serviceInputParam, string path, Guid guid)
		{
			SingleCheckProject singleCheckProject = project as SingleCheckProject;

			try
			{
				// The directory is wiped and recreated, so it ends up holding only the files
				// written below.
				if (Directory.Exists(path))
				{
					Directory.Delete(path, true);
				}

				Directory.CreateDirectory(path);

				// The connection file gets a new GUID name so it cannot collide with the project
				// files. It exists only to seed proj and is deleted once proj has been closed.
				string connectionFileName = Path.Combine(path, Guid.NewGuid().ToString() + Items.ConnectionString);
				SingleCheckProject.IsStandAloneRcs = true;
				try
				{
					singleCheckProject.SaveConnectionToAbsolutePath(connectionFileName, true);
				}
				finally
				{
					// IsStandAloneRcs is static and shared, so it is set back whether or not
					// SaveConnectionToAbsolutePath throws.
					SingleCheckProject.IsStandAloneRcs = false;
				}

				string fileName = Path.Combine(path, Items.RcsConFileName);

				// A second project is created in the directory and seeded from the connection
				// file. The first project's results are then stored into the result file against
				// the new project's model, and that project's document is saved.
				SingleCheckProject proj = ExecutionService.CreateProjectInDirectory(path, true);
				try
				{
					proj.LoadConnection(connectionFileName);
					proj.SetGuid(guid);
					singleCheckProject.ResListCont.StoreAllResults(fileName, proj.Model);
					proj.Document.Save();
				}
				finally
				{
					// Clearing the modified flag lets Close run without treating the
					// document as unsaved.
					proj.Document.SetModified(false);
					proj.Close();
					// The connection file is deleted after the project is closed, even when
					// loading or saving failed.
					File.Delete(connectionFileName);
				}
			}
			catch (Exception ex)
			{
				// Failures are rethrown with the original exception kept as the inner exception.
				throw new Exception(ex.Message, ex);
			}
		}

		/// <summary>
		/// Deletes RCS data in directory.
		/// </summary>
		/// <param name="path">Directory of files.</param>
		public static void DeleteRcsData(string path)
		{
			try
			{
				if (Directory.Exists(path))
				{
					Directory.Delete(path, true);
				}

				// Leaves an empty directory in place, whether or not one existed before.
				Directory.CreateDirectory(path);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message, ex);
			}
		}

		/// <summary>
		/// Builds a length provider with buckling about both axes, lateral torsional and torsional
		/// lengths all switched off and MaxLength set to 10.0.
		/// </summary>
		public static SystemLengthProvider CreateSystemlengthProvider(IServiceInputParam serviceInputParam)
		{
			SystemLengthProviderData data = new SystemLengthProviderData
			{
				ComputeBucklingY = false,
				ComputeBucklingZ = false,
				ComputeLateralTorsional = false,
				ComputeTorsional = false,
				MaxLength = 10.0,
			};

			return new SystemLengthProvider(serviceInputParam, data);
		}

		/// <summary>
		/// Swaps settings. The current values of codeSetup are copied into a new ConcreteSettings,
		/// then the values from concreteSettings are written into codeSetup, and the copy is
		/// returned. Calling it again with the returned copy writes the earlier values back. If
		/// either argument is null nothing changes and null is returned.
		/// </summary>
		public static IConcreteSettings UpdateCodeEc2SetupBySetting(IConcSetupECEN codeSetup, IConcreteSettings concreteSettings)
		{
			if (concreteSettings == null || codeSetup == null)
			{
				return null;
			}

			ConcreteSettings previousSettings = new ConcreteSettings();
			// The same locals are filled for both the persistent and the accidental factors; the
			// userDefined flag is read but not stored.
			double gammaC = 0.0, gammaS = 0.0;
			bool userDefined = false;
			codeSetup.GetPersistentMaterialFactors(ref userDefined, ref gammaC, ref gammaS);
			previousSettings.GammaCPersistent = gammaC;
			previousSettings.GammaSPersistent = gammaS;
			codeSetup.GetAccidentalMaterialFactors(ref userDefined, ref gammaC, ref gammaS);
			previousSettings.GammaCAccidental = gammaC;
			previousSettings.GammaSAccidental = gammaS;
			previousSettings.AlphaCc = codeSetup.AlphaCc;
			// The crack width limit is read with false and later written with false, so the same
			// limit variant is swapped.
			previousSettings.CrackWidthLimit = codeSetup.GetCrackWidthLimit(false);
			previousSettings.ConcreteAge = codeSetup.ConcreteAge;
			previousSettings.RelativeHumidity = codeSetup.RelativeHumidity;
			previousSettings.CementClass = codeSetup.CementClass;

			codeSetup.SetPersistentMaterialFactors(concreteSettings.GammaCPersistent, concreteSettings.GammaSPersistent);
			codeSetup.SetAccidentalMaterialFactors(concreteSettings.GammaCAccidental, concreteSettings.GammaSAccidental);
			codeSetup.SetAlphaCc(concreteSettings.AlphaCc);
			codeSetup.SetCrackWidthLimit(concreteSettings.CrackWidthLimit, false);
			codeSetup.SetConcreteAge(concreteSettings.ConcreteAge);
			codeSetup.SetRelativeHumidity(concreteSettings.RelativeHumidity);
			codeSetup.SetCementClass(concreteSettings.CementClass);
			return previousSettings;
		}
	}
}
