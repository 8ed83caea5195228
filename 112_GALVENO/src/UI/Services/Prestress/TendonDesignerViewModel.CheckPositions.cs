/*
 * Builds an HTML report of the loads at the selected check position of a design member, reacts to
 * changes in calculation status, and creates, generates or deletes check positions from one
 * string-keyed command. The DocumentCheck getter walks each extreme of the selected section and
 * splits its loads by combination type into static/structural and prestress groups.
 * PrepareTotalForces sums each enabled group, the results are written as tables to a file, and the
 * file's path is returned. SliceAction and CanSliceAction handle the same four arguments, "New",
 * "Generate", "Delete" and "DeleteAll". After check positions are added, the UI collection is
 * updated, a position is selected, DoCheckPosition runs and the RCS project is reset. Changes in
 * calculation status are queued to the main window's dispatcher before they touch the project or
 * the other view models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CI.Common.CheckMember;
using GALVENO.ServicesCommon;
using GALVENO.Prestress.Analysis.Rcs;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Prestress.StructuralElements;
using GALVENO.Prestress.Common.Envelopes;
using GALVENO.MaterialModel.Strength;
using GALVENO.Reinforce.Models;
using GALVENO.UI.Services.Prestress.Controls.Common.Dialogs;
using GALVENO.UI.Common;
using GALVENO.ServiceTypes.CalculationControl;
using GALVENO.StructModel.Loads;
using CI.DataModel;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.Services.Common;
using GALVENO.Services.Common.ServiceOne.Controller;
using GALVENO.Services.Concrete.ReinforcementProtocol;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.UI.Services.Prestress.Views;
using GALVENO.Reinforce.Models.Reinforcement;
using GALVENO.Reinforce.Presenter;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.Prestress.Properties;
using GALVENO.UI.Services.Prestress.Controls.Begonia;
using CI.BasicTypes.MaterialModel;
using CI.Common;
using GALVENO.Prestress.Analysis.Rcs.Forces;
using GALVENO.Settings.Main;
using GALVENO.UI.Common.HtmlProtocol;
using Prism.Commands;
using GALVENO.ServiceTypes;
using GALVENO.Reinforce.DrawModel.Rebar;
using GALVENO.Services.Concrete;
using PrideZa.Contract;
using CI.BasicTypes.Geometry2D;
using CI.BasicTypes.Geometry;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using System.IO;
using System.Drawing.Imaging;
using GALVENO.Services.Concrete.Services.CheckServices.CrossSectionCheckService;
using GALVENO.Settings;
using GALVENO.UI.Common.HtmlProtocol.Helpers.Resources;
using static GALVENO.UI.Common.Controls.ZoomControl;
using GALVENO.Utils.Geometry2D.Structures;
using GALVENO.WsBase.Extension;
using GALVENO.Services.Concrete.ServicePoint.SapJoinedReinforcement;
using GALVENO.ServiceTypes.Persistence;
using PrideZa.Settings;
using GALVENO.PresenterCommands.Common;
using System.ServiceModel.Security;
using GALVENO.Reinforce.Models.Begonia;
using GALVENO.Concrete.SingleCheckProject.DataModelNext.StressedReinforcement;
using GALVENO.Reinforce.PresenterHelpers;
using Begonia = GALVENO.Reinforce.PresenterHelpers.Begonia;
using TerminationSide = GALVENO.Concrete.SingleCheckProject.TerminationSide;
using GALVENO.WsBase;
using GALVENO.StructModel;
using GALVENO.UI.Services.Concrete.ServicePoint.Controls;
using GALVENO.Reinforce.PresenterHelpers.Common;
using ReinforcementDetail = GALVENO.Concrete.SingleCheckProject.DataModelNext.StressedReinforcement.ReinforcementDetail;
using System.Threading;
using GALVENO.ConcServicePresentationManager.PresentationHelpers;
using GALVENO.SingleCheckProject.BackwardCompatibility;
using StructuralModelTools;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// Represent the ViewModel for the control TendonDesigner.
	/// </summary>
	public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
	{
		#region Properties
		/// <summary>
		/// Gets the document of the checks.
		/// </summary>
		public string DocumentCheck
		{
			// The getter returns a file path, not HTML text. It regenerates and rewrites the
			// report on every read while the positions tab is active.
			get
			{
				// Every link from DesignMembers down to ActualCheckPosition must be non-null, or
				// an empty string is returned and no file is written.
				if (DesignMembers == null || DesignMembers.ActualDesignMember == null ||
					DesignMembers.ActualDesignMember.CheckPositions == null ||
					DesignMembers.ActualDesignMember.CheckPositions.ActualCheckPosition == null)
				{
					return string.Empty;
				}

				// The report is built only when SelectedTabPositions equals 1. A read while any
				// other tab is selected returns an empty string and touches no files.
				if (this.SelectedTabPositions == 1)
				{
					// The saved cursor is put back just before the path is returned.
					var savedCursor = Mouse.OverrideCursor;
					Mouse.OverrideCursor = Cursors.Wait;

					InitializeRcsProject();
					var htmlString = new StringBuilder();
					// StartGenerateHtmlDocument writes the opening of the document into the
					// builder. The closing body tag and end HTML are appended after all chapters,
					// so the two halves must stay paired.
					StartGenerateHtmlDocument(htmlString, false);

					// The result is found by indexing the project's results first by design member
					// and then by check position. A null SingleCheckSection takes the else branch,
					// which writes a text message instead of tables.
					ISingleCheckSection section = this.Project.DesignMembersResult[
							this.DesignMembers.ActualDesignMember.DesignMember][
							this.DesignMembers.ActualDesignMember.CheckPositions.ActualCheckPosition
									.CheckPosition].SingleCheckSection;

					string path;
					if (section != null)
					{
						// A section that is not an ISectionBase adds no chapter, which leaves only
						// the header and footer in the document.
						if (section is ISectionBase sectionBase)
						{
							HtmlProtocolChapter sectionChapter = new HtmlProtocolChapter();

							sectionChapter.AddChapterDestription(
								Resources.Section + ": " + sectionBase.Description, 1);

							// Each section extreme gets its own nested chapter with up to four
							// tables: combination descriptions, summed totals, detailed
							// static/structural forces and prestress forces.
							foreach (ISectionExtremeBase extreme in sectionBase.SectionExtremes)
							{
								List<SectionExtremeCombiDescription> combiDescriptions =
			new List<SectionExtremeCombiDescription>();

								// An extreme without this attribute gets no combination
								// description table, because combiDescriptions stays empty.
								ISectionExtremeAttribute attribute =
									extreme.GetAttribute<ISectionExtremeAttribute>();
								if (attribute != null)
								{
									// OfType keeps only the typed key/value entries of
									// CombinationAttr and skips anything else in the collection.
									foreach (KeyValuePair<CombinationType, ISectionExtremeAttributeCombi> item
										in attribute.CombinationAttr.OfType<KeyValuePair<CombinationType,
											ISectionExtremeAttributeCombi>>())
									{
										string combiType = string.Empty;
										// Each combination type maps to its localized label.
										// Fatigue and FatigueRmax share one label, and any type
										// not listed keeps an empty label.
										switch (item.Key)
										{
											case CombinationType.Fundemental:
												combiType = Resources.ULS;
												break;
											case CombinationType.Accidental:
												combiType = Resources.Accidental;
												break;
											case CombinationType.Fatigue:
											case CombinationType.FatigueRmax:
												combiType = Resources.Fatigue;
												break;
											case CombinationType.Characteristic:
												combiType = Resources.SLSChar;
												break;
											case CombinationType.Frequent:
												combiType = Resources.SLSFrequent;
												break;
											case CombinationType.Quasipermament:
												combiType = Resources.SLSQuasiPermanent;
												break;
										}

										SectionExtremeCombiDescription combiDescription =
											new SectionExtremeCombiDescription(item.Value,
												combiType);
										combiDescriptions.Add(combiDescription);
									}
								}

								HtmlProtocolChapter extremeChapter = new HtmlProtocolChapter();

								extremeChapter.AddChapterDestription(
									Resources.Extreme + ": " + extreme.Description, 1);

								// The description table is skipped when no combinations were
								// collected.
								if (combiDescriptions.Any())
								{
									SimpleTable tblCombi =
										new HtmlCombiDescriptionsTable(combiDescriptions)
												.Table();

									if (tblCombi != null)
									{
										extremeChapter.AddTable(tblCombi,
											Resources.CombinationDescriptions, false, false);
									}
								}

								// Both the per-combination flags and the load list come from the
								// LoadingInSection of the extreme viewed as a
								// StagedSectionExtreme.
								InputLoadsStagedSectionExtreme sectionExtremes =
									(extreme as StagedSectionExtreme).LoadingInSection;

								bool useFundemental = sectionExtremes.UseFundamental;
								bool useAccidental = sectionExtremes.UseAccidental;
								// Fatigue loads are reported only when the extreme enables them
								// and FatigueCheck() also returns true. This one flag gates both
								// the Fatigue and the FatigueRmax lists below.
								bool useFatigue =
									sectionExtremes.UseFatigue && this.FatigueCheck();
								bool useCharacteristic = sectionExtremes.UseCharacteristic;
								bool useFrequent = sectionExtremes.UseFrequent;
								bool useQuasipermanent = sectionExtremes.UseQuasiPermanent;

								// Loads are split into fourteen lists: seven combination types,
								// each with a static/structural group and a prestress group. A
								// load with any other LoadType appears in no table.
								List<InputLoad> loadFundamentalInternalForces =
									sectionExtremes.Loads.Where(
										c => c.CombiType == CombinationType.Fundemental
												&& (c.LoadType == LoadType.Static ||
													c.LoadType == LoadType.Structural)).ToList();

								List<InputLoad> loadAccidentalInternalForces =
									sectionExtremes.Loads.Where(
										c => c.CombiType == CombinationType.Accidental
												&& (c.LoadType == LoadType.Static ||
													c.LoadType == LoadType.Structural)).ToList();

								List<InputLoad> loadFatigueInternalForces =
									sectionExtremes.Loads.Where(
										c => c.CombiType == CombinationType.Fatigue
												&& (c.LoadType == LoadType.Static ||
													c.LoadType == LoadType.Structural)).ToList();

								List<InputLoad>
									loadFatigueRmaxInternalForces =
									sectionExtremes
											.Loads.Where(c => c.CombiType ==
															 CombinationType.FatigueRmax &&
															 (c.LoadType ==
															  LoadType.Static ||
															  c.LoadType ==
															  LoadType.Structural))
											.ToList();

								List<InputLoad> loadCharacteristicInternalForces =
									sectionExtremes.Loads.Where(
										c => c.CombiType == CombinationType.Characteristic &&
											 (c.LoadType ==
											  LoadType.Static ||
											  c.LoadType ==
											  LoadType.Structural)).ToList();

								List<InputLoad> loadFrequentInternalForces =
									sectionExtremes.Loads.Where(c => c.CombiType ==
																	 CombinationType.Frequent && (c.LoadType ==
																								  LoadType.Static ||
																								  c.LoadType ==
																								  LoadType.Structural))
											.ToList();

								List<InputLoad> loadQuasipermanentInternalForces =
									sectionExtremes.Loads.Where(
										c => c.CombiType == CombinationType.Quasipermament &&
											 (c.LoadType ==
											  LoadType.Static ||
											  c.LoadType ==
											  LoadType.Structural)).ToList();

								// The prestress group accepts both Prestress and Prestress2. For
								// example, a Frequent load of type Prestress2 lands only in
								// prestressFrequentInternalForces.
								List<InputLoad>
									prestressFundamentalInternalForces =
									sectionExtremes.Loads.Where(
										c => c.CombiType == CombinationType.Fundemental
												&& (c.LoadType == LoadType.Prestress ||
													c.LoadType == LoadType.Prestress2)).ToList();
								List<InputLoad>
									prestressAccidentalInternalForces =
									sectionExtremes.Loads.Where(
										c => c.CombiType == CombinationType.Accidental
												&& (c.LoadType == LoadType.Prestress ||
													c.LoadType == LoadType.Prestress2)).ToList();
								List<InputLoad> prestressFatigueInternalForces =
									sectionExtremes.Loads.Where(
										c => c.CombiType == CombinationType.Fatigue
												&& (c.LoadType == LoadType.Prestress ||
													c.LoadType == LoadType.Prestress2)).ToList();

								List<InputLoad>
									prestressFatigueRmaxInternalForces =
									sectionExtremes
											.Loads.Where(c => c.CombiType ==
															 CombinationType.FatigueRmax &&
															 (c.LoadType ==
															  LoadType.Prestress ||
															  c.LoadType ==
															  LoadType.Prestress2))
											.ToList();

								List<InputLoad>
									prestressCharacteristicInternalForces =
									sectionExtremes.Loads.Where(
										c => c.CombiType == (CombinationType.Characteristic) &&
											 (c.LoadType ==
											  LoadType.Prestress ||
											  c.LoadType ==
											  LoadType.Prestress2)).ToList();
								List<InputLoad>
									prestressFrequentInternalForces =
									sectionExtremes.Loads.Where(c => c.CombiType ==
																	 CombinationType.Frequent && (c.LoadType ==
																								  LoadType.Prestress ||
																								  c.LoadType ==
																								  LoadType.Prestress2))
											.ToList();
								List<InputLoad>
									prestressQuasipermanentInternalForces =
									sectionExtremes.Loads.Where(
										c => c.CombiType == CombinationType.Quasipermament &&
											 (c.LoadType ==
											  LoadType.Prestress ||
											  c.LoadType ==
											  LoadType.Prestress2)).ToList();

								// Gets one summed entry per enabled combination type, in the fixed
								// order Fundamental, Accidental, Fatigue, FatigueRmax,
								// Characteristic, Frequent, Quasi-permanent. With only Fundamental
								// and Frequent enabled, it holds two entries. With fatigue
								// enabled, it gets two fatigue entries.
								List<InputLoad> totalInternalForces = new List<InputLoad>();
								if (useFundemental)
								{
									totalInternalForces.Add(PrepareTotalForces(
										loadFundamentalInternalForces,
										prestressFundamentalInternalForces));
								}

								if (useAccidental)
								{
									totalInternalForces.Add(PrepareTotalForces(
										loadAccidentalInternalForces,
										prestressAccidentalInternalForces));
								}

								if (useFatigue)
								{
									totalInternalForces.Add(PrepareTotalForces(
										loadFatigueInternalForces,
										prestressFatigueInternalForces));
								}

								if (useFatigue)
								{
									totalInternalForces.Add(PrepareTotalForces(
										loadFatigueRmaxInternalForces,
										prestressFatigueRmaxInternalForces));
								}

								if (useCharacteristic)
								{
									totalInternalForces.Add(PrepareTotalForces(
										loadCharacteristicInternalForces,
										prestressCharacteristicInternalForces));
								}

								if (useFrequent)
								{
									totalInternalForces.Add(PrepareTotalForces(
										loadFrequentInternalForces,
										prestressFrequentInternalForces));
								}

								if (useQuasipermanent)
								{
									totalInternalForces.Add(PrepareTotalForces(
										loadQuasipermanentInternalForces,
										prestressQuasipermanentInternalForces));
								}

								// Each table is added to the chapter only when its builder returns
								// a non-null table.
								SimpleTable table =
									new HtmlInternalForcesTotalTable(
										totalInternalForces).Table();

								if (table != null)
								{
									extremeChapter.AddTable(table,
										Resources.TotalInternalForces, false, false);
								}

								// The detailed list joins the unsummed static/structural loads of
								// the enabled combinations, in the same order used for the totals.
								List<InputLoad> internalForces = new List<InputLoad>();
								if (useFundemental)
								{
									internalForces.AddRange(loadFundamentalInternalForces);
								}

								if (useAccidental)
								{
									internalForces.AddRange(loadAccidentalInternalForces);
								}

								if (useFatigue)
								{
									internalForces.AddRange(loadFatigueInternalForces);
								}

								if (useFatigue)
								{
									internalForces.AddRange(loadFatigueRmaxInternalForces);
								}

								if (useCharacteristic)
								{
									internalForces.AddRange(loadCharacteristicInternalForces);
								}

								if (useFrequent)
								{
									internalForces.AddRange(loadFrequentInternalForces);
								}

								if (useQuasipermanent)
								{
									internalForces.AddRange(loadQuasipermanentInternalForces);
								}

								SimpleTable loads = new HtmlInternalForcesDetailedTable(
									internalForces).Table();

								if (loads != null)
								{
									extremeChapter.AddTable(loads, Resources.InternalForces, false,
										false);
								}

								// Prestress loads of the enabled combinations are gathered in the
								// same order and kept apart from the static/structural loads.
								List<InputLoad> prestress = new List<InputLoad>();
								if (useFundemental)
								{
									prestress.AddRange(prestressFundamentalInternalForces);
								}

								if (useAccidental)
								{
									prestress.AddRange(prestressAccidentalInternalForces);
								}

								if (useFatigue)
								{
									prestress.AddRange(prestressFatigueInternalForces);
								}

								if (useFatigue)
								{
									prestress.AddRange(prestressFatigueRmaxInternalForces);
								}

								if (useCharacteristic)
								{
									prestress.AddRange(prestressCharacteristicInternalForces);
								}

								if (useFrequent)
								{
									prestress.AddRange(prestressFrequentInternalForces);
								}

								if (useQuasipermanent)
								{
									prestress.AddRange(prestressQuasipermanentInternalForces);
								}

								SimpleTable tablePrestress =
									new HtmlInternalForcesPrestressTable(
										prestress).Table();

								if (tablePrestress != null)
								{
									extremeChapter.AddTable(tablePrestress,
										Resources.PrestressInternalForces, false, false);
								}

								// The finished extreme chapter is nested in the section chapter
								// before the next extreme is processed.
								sectionChapter.AddProtocolChapter(extremeChapter);
							}

							// Permanent action stages are read from the section viewed as a
							// StagedSection. Their chapter follows all extreme chapters and is
							// added only when there is at least one stage and its table is
							// non-null.
							IList<InputLoad> actionStages =
								(section as StagedSection).ActionStages.PermanentLoad;
							if (actionStages != null && actionStages.Any())
							{
								SimpleTable stagesTable =
									new HtmlActionStagesTable(actionStages).Table();

								if (stagesTable != null)
								{
									HtmlProtocolChapter stagesChapter = new HtmlProtocolChapter();
									stagesChapter.AddTable(stagesTable, Resources.ActionStages,
										false, false);
									sectionChapter.AddProtocolChapter(stagesChapter);
								}
							}

							// The section chapter, with all its nested chapters, is written into
							// the builder after the document header.
							sectionChapter.AddChapterToStringBuilder(htmlString);
						}
					}
					else
					{
						HtmlProtocolChapter text = new HtmlProtocolChapter();
						// With no section, the message tells a fully calculated project, where no
						// sections were generated, apart from one not yet calculated.
						if (Project.FemCalcManager.IsAllCalculated)
						{
							text.AddText(Resources.NoSectionsGenerated);
						}
						else
						{
							text.AddText(Resources.ProjectNotCalculated);
						}

						text.AddChapterToStringBuilder(htmlString);
					}

					// The closing tags are appended in both branches, so the file is always a
					// complete document.
					htmlString.AppendLine("</body>");

					htmlString.Append(ProtocolHelpersCs.WriteEndHtml());

					// Each read overwrites CheckDocument.html in the project's output HTML
					// directory. CopyFiles runs on that directory before the file is written.
					var rootDirectory = Project.GetOutputHtmlDirectory();

					path = rootDirectory + "\\CheckDocument.html";
					ProtocolHelpersCs.CopyFiles(rootDirectory);
					File.WriteAllText(path, htmlString.ToString());
					htmlString.Clear();

					// The cursor goes back to the value it had before the wait cursor was set.
					Mouse.OverrideCursor = savedCursor;
					return path;
				}

				// Reached when a check position exists but a tab other than index 1 is selected.
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets or sets the current status of the calculation.
		/// </summary>
		public CalculationControl.CalculationStatus CurrentCalculationStatus
		{
			// Returns the field directly. Because the setter queues its work, a value assigned
			// just before may not be visible yet.
			get
			{
				return this.currentCalculationStatus;
			}

			// The setter body runs later on the main window's dispatcher at Normal priority, so
			// the field, the view models and the project change on the UI thread after the caller
			// has moved on. Assigning the status that is already current does nothing.
			set
			{
				this.MainWindow.Dispatcher.BeginInvoke(
					System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate()
					{
						if (this.currentCalculationStatus != value)
						{
							// Any real change clears Temporary on the tendon and cables view
							// models and selects the maximum tension on the cables. The casts
							// require ServicesManager to hold those concrete view model types.
							this.currentCalculationStatus = value;
							((TendonViewModel)this.ServicesManager.Tendon).Temporary = false;
							((CablesViewModel)this.ServicesManager.Cables).Temporary = false;
							((CablesViewModel)this.ServicesManager.Cables).SelectMaxTension();

							// Bindings to EnableXmlFile are refreshed, since it may depend on the
							// calculation state.
							if (DesignMembers.ActualDesignMember != null)
							{
								DesignMembers.ActualDesignMember.ActualCommonTendon.NotifyPropertyChanged(
									"EnableXmlFile");
							}

							// Faulted, Interrupted and Forced each discard the results. Structural
							// is re-notified, the project results are reset and CheckPositions is
							// re-notified, so bound views refresh.
							if (this.currentCalculationStatus ==
								CalculationControl.CalculationStatus.Faulted ||
								this.currentCalculationStatus ==
								CalculationControl.CalculationStatus.Interrupted ||
								this.currentCalculationStatus ==
								CalculationControl.CalculationStatus.Forced)
							{
								if (DesignMembers.ActualDesignMember != null)
								{
									DesignMembers.ActualDesignMember.NotifyPropertyChanged("Structural");
								}

								this.Project.ResetResults();
								if (DesignMembers.ActualDesignMember != null)
								{
									CheckPositionCollectionDispose items =
										new CheckPositionCollectionDispose(
											DesignMembers.ActualDesignMember.ActualCommonTendon
													.ChosenTendons.DesignMember.CheckPositions);
									DesignMembers.ActualDesignMember.NotifyPropertyChanged("CheckPositions");
								}
							}
							else if (this.currentCalculationStatus ==
									 CalculationControl.CalculationStatus.FirstStepFinished)
							{
								this.Project.FemCalcManager.IsAllCalculated = false;
							}

							if (DesignMembers.ActualDesignMember != null)
							{
								// The new status is copied to the current tendon's calculation
								// control last, after any reset above has been applied.
								DesignMembers.ActualDesignMember.ActualCommonTendon.CalculateControl.CurrentCalculationStatus =
									this.currentCalculationStatus;
							}
						}
					}));
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Prepares the total forces.
		/// </summary>
		/// <param name="combiLoads">Combi loads.</param>
		/// <param name="prestress">Prestress.</param>
		/// <returns>The total forces.</returns>
		private InputLoad PrepareTotalForces(IEnumerable<InputLoad> combiLoads, IEnumerable<InputLoad> prestress)
		{
			var first = combiLoads.FirstOrDefault() ?? prestress.FirstOrDefault();

			// Every load whose LoadImpulse is an InternalForce is accumulated into totalForce
			// through AddAssign. Loads with any other impulse add nothing.
			var totalForce = new InternalForce();
			foreach (var load in combiLoads)
			{
				if (load.LoadImpulse is InternalForce internalForce)
				{
					totalForce.AddAssign(internalForce);
				}
			}

			// Prestress is accumulated into the same total, so the result combines
			// static/structural and prestress forces. It is tagged LoadType.Undefined because it
			// mixes load types.
			foreach (var pre in prestress)
			{
				if (pre.LoadImpulse is InternalForce internalForce)
				{
					totalForce.AddAssign(internalForce);
				}
			}

			// Callers only pass a list when the matching combination flag is set; CombiType and
			// Time are taken from the first static/structural load, or from the first prestress
			// load when there is no static/structural load.
			var res = new InputLoad
			{
				LoadImpulse = totalForce,
				CombiType = first.CombiType,
				LoadType = LoadType.Undefined,
				Time = first.Time
			};

			return res;
		}

		/// <summary>
		/// Perform an action based on the provided arguments.
		/// </summary>
		/// <param name="obj">Kind of action to slice.</param>
		private void SliceAction(object obj)
		{
			// Arguments are compared case-sensitively through ToString, so obj must not be null.
			// An argument other than the four handled ones does nothing.
			string arg = obj.ToString();
			if (arg.Equals("New"))
			{
				CreateCheckPosition();
			}
			else if (arg.Equals("Generate"))
			{
				GenerateCheckPositions();
			}
			else if (arg.Equals("Delete"))
			{
				DeleteCheckPosition();
			}
			else if (arg.Equals("DeleteAll"))
			{
				DeleteAllCheckPositions();
			}
		}

		/// <summary>
		/// Controls the action buttons.
		/// Allows to slice for a given argument.
		/// </summary>
		/// <param name="arg">Kind of action to control.</param>
		/// <returns>True if action can be applied.</returns>
		private bool CanSliceAction(object arg)
		{
			// traceMember is resolved from the structural model on every call, before the argument
			// is examined.
			string argument = arg.ToString();
			ICompoundCheckMember1D traceMember =
				MemberDesignGroupTools.GetCheckMember(this.Project.StructuralModel, this.ActualDesignMember)
						as ICompoundCheckMember1D;
			if (argument.Equals("New"))
			{
				// In demo mode, New is disabled once the member has five or more check positions.
				// With four it is still allowed if the conditions below hold.
				if (this.IsDemoRFEM() && this.ActualDesignMember != null &&
					traceMember != null && traceMember.CheckPositions.Count() >= 5)
				{
					return false;
				}

				// New needs a design member with at least one member, a compound 1D check member
				// and a valid prestressed design member.
				return this.ActualDesignMember != null && this.ActualDesignMember.Members.Any() &&
					   traceMember != null && PrestressedDesignMemberTools.IsValidDesignMember(
						   this.Project.StructuralModel, this.ActualDesignMember);
			}
			else if (argument.Equals("Generate"))
			{
				// Generate has the same requirements as New but is never allowed while
				// IsDemoRFEM() returns true.
				return this.ActualDesignMember != null && this.ActualDesignMember.Members.Any() &&
					   traceMember != null && !this.IsDemoRFEM() &&
					   PrestressedDesignMemberTools.IsValidDesignMember(this.Project.StructuralModel,
						   this.ActualDesignMember);
			}
			else if (argument.Equals("Delete"))
			{
				// Delete and DeleteAll share one condition: the check member already has at least
				// one check position.
				if (this.ActualDesignMember != null && traceMember != null &&
					traceMember.CheckPositions.Any())
				{
					return true;
				}

				return false;
			}
			else if (argument.Equals("DeleteAll"))
			{
				if (this.ActualDesignMember != null && traceMember != null &&
					traceMember.CheckPositions.Any())
				{
					return true;
				}

				return false;
			}

			// Any unrecognized argument is reported as executable.
			return true;
		}

		// Create check position.
		private void CreateCheckPosition()
		{
			// The dialog edits a CheckPositionCreateViewModel seeded with the current design
			// member.
			CheckPositionCreateViewModel selection =
				new CheckPositionCreateViewModel(this.ActualDesignMember);
			Window wnd = new PropEditDialog(this.Project.ContainerStorage, this.container, selection);
			wnd.ShowDialog();

			// When the dialog is cancelled, the method returns before anything changes and before
			// the commands are refreshed.
			if (wnd.DialogResult == false)
			{
				return;
			}

			DesignMemberWrapper designMember = new DesignMemberWrapper(this.ActualDesignMember);

			IMember1D member = null;
			double absPosition = 0.0;
			double relPosition = 0.0;

			// When the position is on a member, the dialog's member is used directly. Otherwise
			// GetMember1D finds the member at the absolute position within a tolerance of 1e-10.
			// If no member is found, the method returns without adding anything.
			if (selection.OnMember)
			{
				member = selection.Member;
			}
			else
			{
				member = designMember.GetMember1D(
					selection.AbsPosition,
					false,
					true,
					out absPosition,
					out relPosition,
					1e-10);

				if (member == null)
				{
					return;
				}
			}

			// The out values from GetMember1D are replaced by the dialog's values, so only the
			// member returned by that call is used.
			relPosition = selection.RelPosition;
			absPosition = selection.AbsPosition;

			// AddNewPosition receives the relative or the absolute value, chosen by IsRelative.
			// For example, with IsRelative set and RelPosition 0.5, it gets 0.5.
			ICheckPositionOnDesignMember1D pos =
				CheckPositionOperation.AddNewPosition(
					this.Project,
					selection.ActualDesignMember,
					member,
					selection.OnMember,
					selection.IsRelative,
					selection.IsRelative ? relPosition : absPosition);

			// A null result means no position was added. Otherwise the model is committed before
			// the UI collection gains the position, which is then selected and checked, and the
			// RCS project is reset.
			if (pos != null)
			{
				this.project.StructuralModel.Commit();

				this.DesignMembers.ActualDesignMember.CheckPositions.AddCheckPosition(
					pos);
				this.DesignMembers.ActualDesignMember.NotifyPropertyChanged("CheckPositions");
				this.DesignMembers.ActualDesignMember.CheckPositions.SelectCheckPosition(pos, false);
				DoCheckPosition(null);
				ResetRcsProject();
			}

			// Both commands are refreshed even when nothing was added, so button states follow the
			// current position count, including the demo limit of five.
			this.SliceCommand.RaiseCanExecuteChanged();
			this.RcsCommand.RaiseCanExecuteChanged();
		}

		/// <summary>
		/// Generate the check positions.
		/// </summary>
		private void GenerateCheckPositions()
		{
			// The generation settings come from a fresh CheckPositionGenerationViewModel edited in
			// the same property dialog used for a single position.
			CheckPositionGenerationViewModel selection = new CheckPositionGenerationViewModel();
			Window wnd = new PropEditDialog(this.Project.ContainerStorage, this.container, selection);
			wnd.ShowDialog();

			if (wnd.DialogResult == false)
			{
				return;
			}

			// Remove current check postions.
			if (selection.DeleteCurrent)
			{
				IList<ICheckPositionOnDesignMember1D> removed =
					CheckPositionOperation.RemoveAllPosition(this.Project, this.ActualDesignMember);
				if (removed.Any())
				{
					foreach (var pos in removed)
					{
						this.DesignMembers.ActualDesignMember.CheckPositions.RemoveCheckPosition(pos);
					}
				}
			}

			// Generate new check positions.
			IList<ICheckPositionOnDesignMember1D> newItems =
				CheckPositionOperation.GenerateCheckPosition(
					this.Project,
					this.ActualDesignMember,
					selection);

			foreach (var pos in newItems)
			{
				this.DesignMembers.ActualDesignMember.CheckPositions.AddCheckPosition(pos);
			}

			// CheckPositions is re-notified even when nothing was generated, because a deletion
			// may already have changed the collection.
			this.DesignMembers.ActualDesignMember.NotifyPropertyChanged("CheckPositions");

			// The first position in the collection, at index 0, is selected. This may be an older
			// position when DeleteCurrent was off.
			if (newItems.Any())
			{
				ICheckPositionOnDesignMember1D cp = null;
				if (this.DesignMembers.ActualDesignMember.CheckPositions.Any())
				{
					cp = this.DesignMembers.ActualDesignMember.CheckPositions[0].CheckPosition;
				}

				this.DesignMembers.ActualDesignMember.CheckPositions.SelectCheckPosition(cp, false);
				DoCheckPosition(null);
				ResetRcsProject();
			}

			// The commands are refreshed after generation, or after a deletion with no new
			// positions, so the Delete and Generate buttons match the new state.
			this.SliceCommand.RaiseCanExecuteChanged();
			this.RcsCommand.RaiseCanExecuteChanged();
		}

		#endregion
	}

}
