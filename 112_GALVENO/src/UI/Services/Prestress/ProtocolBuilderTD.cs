/*
 * Assembles the tendon designer protocol from a fixed set of chapter items, each switched on by a
 * flag from the document settings, plus an optional combined explanations chapter. InputParam
 * carries everything the chapters need, from the project and results to the presentation settings
 * and the operations object. After the chapters are built, GetExplanations walks them recursively
 * and collects the explanation tables of blocks whose chapter ID contains a given key. It groups
 * those tables into sub-chapters under one explanations chapter that starts on a new page.
 */
using CI.ConcreteResults.HtmlProtocol.Options;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Concrete;
using GALVENO.Services.Prestress;
using GALVENO.Services.Prestress.Doc;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Settings.Base;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using HtmlProtocol = GALVENO.UI.Common.HtmlProtocol;

namespace GALVENO.UI.Services.Prestress
{
	internal class ProtocolBuilderTD : ProtocolBuilder
	{
		/// <summary>
		/// Size is not a chapter; it only gives the dictionary's initial capacity. Explanations has
		/// no entry in Chapters and is produced by GetExplanations instead.
		/// </summary>
		internal enum ChapterType
		{
			ProjectData,
			OverView,
			ConstructionStages,
			Beams,
			Tendons,
			Explanations,
			PrestresMatList,

			Size
		}

		/// <summary>
		/// Bag of settable properties filled by the caller; SeparatedExplanations is its only
		/// computed member.
		/// </summary>
		internal class InputParam : IInputParam
		{
			public InputParam() { }
			public ProtocolType Type { get; set; }
			public bool ActualDesignMember { get; set; }
			public bool TableOfContent { get; set; }
			public TendonDesignerProject Project { get; set; }
			public IEnumerable SelectedDesignMembers { get; set; }
			public TendonResults TendonResults { get; set; }
			public TendonsStageResultProvider TendonsStageResultProvider { get; set; }
			public DesignMembersResult DesignMembersResult { get; set; }
            public GALVENO.UI.Services.Prestress.Settings.TendonDesignerPresentationSettings PresentationSettings { get; set; }
			public ITendonResultSetting TendonResultSetting { get; set; }
			public TendonDesignerViewModel.LoadBalancingSettings LoadBalancingSett { get; set; }
			public IList<TendonsViewModel> TendonsViewModels { get; set; }
            public IProjectDataConcrete ProjectConcreteCalcData { get; set; }

			/// <summary>
			/// Counts the members that are printed, or all non-null members when ActualDesignMember
			/// is set, together with their tendons. For example, one printed member with two
			/// tendons gives true, while one member with one tendon gives false. A null
			/// SelectedDesignMembers gives false, and any element that is not a
			/// DesignMemberViewModel makes the foreach cast throw.
			/// </summary>
			public bool SeparatedExplanations
			{
				get
				{
					// Separated explanations are available only if more than one design member or one tendon is presented in the document.
					if (this.SelectedDesignMembers != null)
					{
						int counterDesignMembers = 0;
						int counterTendons = 0;
						foreach (DesignMemberViewModel m in this.SelectedDesignMembers)
						{
							if (m != null)
							{
								if (m.Print || this.ActualDesignMember)
								{
									counterDesignMembers++;
									counterTendons += m.PrestressedAttribute.Tendons.Count;
								}
							}
						}

						if (counterDesignMembers > 1 || counterTendons > 1)
						{
							return true;
						}
					}

					return false;
				}
			}

			public bool DisableRcsCheck { get; set; }			
			public string OutputDirectory { get; set; }

			public ProtocolBuilderOperations Operations { get; set; }
		}

		private GALVENO.Prestress.TendonDesignerProject.ITendonDesignerDocumentSetting documentSetting;

		/// <summary>
		/// The document setting must be non-null, since Initialize reads its flags at once to
		/// decide which chapters are present.
		/// </summary>
		internal ProtocolBuilderTD(GALVENO.Prestress.TendonDesignerProject.ITendonDesignerDocumentSetting documentSetting)
		{
			this.documentSetting = documentSetting;
			Initialize();
		}

		private void Initialize()
		{
			// Each item is marked with Explanation = true and takes its Present flag from the
			// matching setting ending in Ex.
			Chapters = new Dictionary<ChapterType, ProtocolItem>((int)Prestress.ProtocolBuilderTD.ChapterType.Size)
			{
				{
					ChapterType.ProjectData,
					new ProtocolProjectData()
					{
						Present =this.documentSetting.ProjectDataEx,
						Explanation = true
                    }
				},
				{ 
					ChapterType.OverView,
					new ProtocolOverView()
					{
						Present = this.documentSetting.SummaryEx,
						Explanation = true 
					}
				},
				{
					ChapterType.ConstructionStages,
					new ProtocolConstructionStages()
					{
						Present =this.documentSetting.ConstructionStagesEx,
						Explanation = true 
					}
				},
				{
					ChapterType.Beams,
					new ProtocolDesignBeams()
					{
						Present =this.documentSetting.DesignBeamsListEx,
						Explanation = true 
					}
				},
				{
					ChapterType.Tendons,
					new ProtocolTendons()
					{
						Present =this.documentSetting.TendonsListEx,
						Explanation = true 
					}
				},
				{
					ChapterType.PrestresMatList,
					new ProtocolMaterials()
					{
						Present = this.documentSetting.PrestressMatListEx,
						Explanation = true 
					}
				}

			};
		}

		/// <summary>
		/// All chapter items are returned, whatever their Present flag.
		/// </summary>
		protected override IEnumerable<ProtocolItem> Items
		{
			get
			{
				return Chapters.Values;
			}
		}
		private Dictionary<ChapterType, ProtocolItem> Chapters { get; set; }

		/// <summary>
		/// Produces a combined explanations chapter only for an RcsDesignMember protocol with
		/// separated explanations; every other case returns null. It recounts printed members and
		/// tendons by the same rule as SeparatedExplanations. It then adds one sub-chapter for each
		/// table family whose settings enable it and which yields explanation text.
		/// </summary>
		public override HtmlProtocolChapter GetExplanations(
			IList<HtmlProtocolChapter> chapters,
			ProtocolBuilder.IInputParam inputParameters)
		{
			InputParam parameters = inputParameters as InputParam;
			if (parameters != null && parameters.SeparatedExplanations && parameters.Type == ProtocolType.RcsDesignMember)
			{
				int counterDesignMembers = 0;
				int counterTendons = 0;
				foreach (DesignMemberViewModel m in parameters.SelectedDesignMembers)
				{
					if (m != null && (m.Print || parameters.ActualDesignMember))
					{
						counterDesignMembers++;
						counterTendons += m.PrestressedAttribute.Tendons.Count;
					}
				}

				// These flags come from the project's design member document setting, not from the
				// documentSetting passed to the constructor.
				IDesignMemberDocumentSetting setting = parameters.Project.DesingMemberDocumentSetting;

				// All Explanations chapter.
				HtmlProtocolChapter explanationChapter = new HtmlProtocolChapter() { ChapterId = "ExExplanations", ChapterLevel = 1, BreakPageBefore = true };
				explanationChapter.AddChapterDestription(Services.Prestress.Properties.Resources.SymbolsExplanations, 1);

				// Summary table
				if (setting.AddExplanationTable(setting.TendonsSummarySet) && setting.TendonsSummaryEx && counterDesignMembers > 0)
				{
					// The summary explanations need at least one counted member; the geometry,
					// equivalent load and loss sections below need at least one tendon.
					this.AddExplanationChapter("ExDesignBeam_", chapters, explanationChapter, Services.Prestress.Properties.Resources.TendonsSummaryExplanations, 3);
				}
				// Geometry tendon tables
				if (setting.AddExplanationTable(setting.GeometryTendonSet) && setting.GeometryTendonEx && counterTendons > 0)
				{
					this.AddExplanationChapter("ExTendonGeometry_Tables", chapters, explanationChapter, Services.Prestress.Properties.Resources.GeometryTendonExplanations, 3);
					// Geometry tendon explanations
					if (setting.AddTable(TendonDesignerTableTypes.TendonPoints, setting.GeometryTendonSet))
					{
						// The points explanation table is not taken from the built chapters. It is
						// made here from a new HtmlTendonGridPointsFromXExplanation that uses the
						// tendon document resources.
						ResourceDictionary resources = new ResourceDictionary() { Source = new Uri("pack://application:,,,/CI.PrestressUI;component/Presenters/Doc/Items/Tendons/DictionaryDocTendon.xaml") };
						List<HtmlProtocol.SimpleTable> explanationTables = new List<HtmlProtocol.SimpleTable>(){
												new HtmlTendonGridPointsFromXExplanation(resources).Table()
											};
						this.AddExplanationChapter("ExTendonGeometry_Points", explanationTables, explanationChapter, Services.Prestress.Properties.Resources.TendonPointsExplanations, 3);
					}
				}
				// Equivalent load tables
				if (setting.AddExplanationTable(setting.EquivalentLoadSet) && setting.EquivalentLoadEx && counterTendons > 0)
				{
					// The equivalent load sub-chapter is added if either the per-tendon or the
					// loading-stage equivalent load table is enabled.
					if (setting.AddTable(TendonDesignerTableTypes.EquivalentLoad, setting.EquivalentLoadSet) ||
						setting.AddTable(TendonDesignerTableTypes.EquivalentLoadLoadingStage, setting.EquivalentLoadSet))
					{
						this.AddExplanationChapter("ExTendonEquivalentLoad_Tables", chapters, explanationChapter, Services.Prestress.Properties.Resources.EquivalentLoadExplanations, 3);
					}
				}
				// Tendons losses tables
				if (setting.AddExplanationTable(setting.LossesSet) && setting.LossesEx && counterTendons > 0)
				{
					this.AddExplanationChapter("ExTendonLosses_", chapters, explanationChapter, Services.Prestress.Properties.Resources.LossesExplanations, 3);
				}

				if (explanationChapter.HtmlBlocks.Any())
				{
					return explanationChapter;
				}
			}

			return null;
		}

		/// <summary>
		/// Gathers the explanation tables of the blocks in chapters whose ID contains type, then
		/// passes them to the table overload.
		/// </summary>
		private void AddExplanationChapter(string type, IList<HtmlProtocolChapter> chapters, HtmlProtocolChapter explanationsChapter, string header, int level)
		{
			IList<HtmlProtocol.SimpleTable> explanationTables = this.GetExplanations(type, chapters);
			this.AddExplanationChapter(type, explanationTables, explanationsChapter, header, level);
		}

		/// <summary>
		/// No sub-chapter is added when WriteExplanationTable returns null. Otherwise a chapter at
		/// the given level, with an ID of Explanations plus type such as
		/// ExplanationsExTendonLosses_, holds the header and the generated text.
		/// </summary>
		private void AddExplanationChapter(string type, IList<HtmlProtocol.SimpleTable> tables, HtmlProtocolChapter explanationsChapter, string header, int level)
		{
			string text = ProtocolHelpersCs.WriteExplanationTable(tables, null, true);
			if (text != null)
			{
				HtmlProtocolChapter localExplanationHtmlProtocol = new HtmlProtocolChapter() { ChapterId = String.Format("Explanations{0}", type), ChapterLevel = level };
				localExplanationHtmlProtocol.AddChapterDestription(header, 1);
				localExplanationHtmlProtocol.AddText(text, null, false);
				explanationsChapter.AddProtocolChapter(localExplanationHtmlProtocol);
			}
		}

		private IList<HtmlProtocol.SimpleTable> GetExplanations(string type, IList<HtmlProtocolChapter> chapters)
		{
			List<HtmlProtocol.SimpleTable> allExplanation = new List<HtmlProtocol.SimpleTable>();
			foreach (HtmlProtocolChapter chapter in chapters)
			{
				allExplanation.AddRange(GetExplanations(type, chapter));
			}

			return allExplanation;
		}

		/// <summary>
		/// Nested chapters are searched recursively whatever their own ID, while plain blocks
		/// contribute only when their direct parent chapter's ID contains type, for example
		/// ExTendonLosses_ inside a longer ID. Only non-null explanation objects are kept.
		/// </summary>
		private IList<HtmlProtocol.SimpleTable> GetExplanations(string type, HtmlProtocolChapter chapter)
		{
			List<HtmlProtocol.SimpleTable> explanation = new List<HtmlProtocol.SimpleTable>();

			foreach (HtmlProtocol.HtmlBlock block in chapter.HtmlBlocks)
			{
				if (block is HtmlProtocolChapter)
				{
					explanation.AddRange(GetExplanations(type, block as HtmlProtocolChapter));
				}
				else if (block != null)
				{
					if (chapter.ChapterId.Contains(type.ToString()))
					{
						object content = block.GetExplanations();
						if (content != null)
						{
							explanation.Add(content as HtmlProtocol.SimpleTable);
						}
					}
				}
			}

			return explanation;
		}
	}
}
