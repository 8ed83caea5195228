/*
 * Builds the Eurocode 2 prestressing summary chapter of an HTML protocol from tendon results,
 * tendon view models, tendons, a stage result provider and a concrete setup. The constructor
 * stores these inputs and then fills the chapter at once, so all content exists as soon as the
 * object is created. Texts come from resource dictionaries merged into the chapter's own
 * resources, and the table builders receive those resources to read their texts as well.
 */
using System;
using System.Collections.Generic;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Checks;
using static GALVENO.Extension;
using CI.ControlLibraryWpf;
using GALVENO.UI.Services.Concrete.Ec2.Common;
using System.Windows;
using GALVENO.UI.Services.Prestress.Settings;
using GALVENO.Services;
using GALVENO.Services.Concrete;
using GALVENO.StructModel.Libraries.Concrete;
using System.Windows.Markup;
using CI.DataModel.Model.Fields;
using CI.DataModel.FieldFormater;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Prestress;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.UI.Services.Concrete;
using GALVENO.Services.Concrete.Ec2.Residuals;
using GALVENO.Graph2DBasicTypes;
using GALVENO.Geometry2DBasicTypes.Data;
using GALVENO.Results.Checks;
using CI.Common.CheckMember;
using GALVENO.UI.Loads.Roads;
using GALVENO.Services.Setup.Concrete;
namespace GALVENO.UI.Services.Prestress
    {
    /// <summary>
    /// Chapter for summary result - ec2 tendon results
    /// </summary>
    public class ChapterSummaryCheckTendonsEc2 : HtmlProtocolChapter
        {
        /// <summary>
        /// Result of tendons to be presented
        /// </summary>
        private TendonResults tendonResults;

        /// <summary>
        /// View model for tendons
        /// </summary>
        private IList<TendonsViewModel> tendonsViewModels;


        /// <summary>
        /// The tendons;tendons to be presented
        /// </summary>
        private IEnumerable<ITendon> tendons;

        /// <summary>
        /// Tendon stage resutls provider
        /// </summary>
        private TendonsStageResultProvider tendonsStageResultProvider;
        /// <summary>
        /// Concrete setup passed on to both the brief results table and the check header table.
        /// </summary>
        private IConcSetup concSetup;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChapterSummaryCheckTendonsEc2"/> class.
        /// </summary>
        /// <param name="tendonResults">Results</param>
        /// <param name="tendonsViewModels">The tendons view models.</param>
        /// <param name="tendons">The tendons.</param>
        public ChapterSummaryCheckTendonsEc2(TendonResults tendonResults, IList<TendonsViewModel> tendonsViewModels, IEnumerable<ITendon> tendons, TendonsStageResultProvider tendonsStageResultProvider, bool addExplanations, IConcSetup concSetup)
            {
            this.tendonResults = tendonResults;
            this.tendonsViewModels = tendonsViewModels;
            this.tendons = tendons;
            this.tendonsStageResultProvider = tendonsStageResultProvider;
            this.AddExplanations = addExplanations;
            this.concSetup = concSetup;
            
            // Must run after every field is assigned, because the table builders it creates read
            // the stored results, tendons, provider and setup.
            SetItemsSource();
            }

        private void SetItemsSource()
            {
            DependencyObject root = this.DataContext as DependencyObject;

            // The general dictionary and the Ec2-specific one are merged before any resource
            // lookup; without them the keyed lookups below and those made by the table builders
            // would not find their entries.
            this.Resources.MergedDictionaries.Add(new ResourceDictionary()
                    {
                    Source = new Uri("pack://application:,,,/GALVENO.PrestressUI;component/Presenters/Doc/DictionaryTendonDesigner.xaml")
                    });

            this.Resources.MergedDictionaries.Add(new ResourceDictionary()
                    {
                    Source = new Uri("pack://application:,,,/GALVENO.PrestressUI;component/Presenters/Doc/Ec2/DictionaryTendonDesignerEc2.xaml")
                    });

            this.AddChapterDestription(this.Resources["Prestressing"] as string);

            // The brief table comes back as markup text and is added with AddText, while the other
            // tables are SimpleTable objects added with AddTable.
            string summaryTable = new HtmlTableTendonResultBrief(this.Resources, this.tendonResults, this.tendons, this.tendonsStageResultProvider, this.concSetup).Table();

            // When the brief table is null nothing is added, and its explanation table is skipped
            // too, so explanations appear only under the table they describe.
            if (summaryTable != null)
                {
                this.AddText(summaryTable);

                // table with explanations
                var simpleTable = new HtmlTableTendonResultBriefExplanation(this.Resources).Table();

                this.AddTable(simpleTable);
                }

            // The check header table is added whenever its builder returns one, whether or not the
            // brief table was produced.
            SimpleTable table = new HtmlTableTendonsCheckHeaderEc2(this.Resources, this.tendonResults, this.tendonsViewModels, this.tendons, this.tendonsStageResultProvider, this.concSetup).Table();
            if (table != null)
                {
                this.AddTable(table);
                }
            }
        }
    }
