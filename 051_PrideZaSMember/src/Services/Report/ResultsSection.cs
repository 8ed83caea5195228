/*
 * Writes the results part of a structural report into an IReportBuilder, and picks one of two
 * paths by material type. For steel, CreateCheckResults writes four independent blocks in turn:
 * member checks, MNA, LBA and GMNIA. Each block runs only when the sub-structure is found and its
 * own ReportPresentation setting is not None. For other materials, CreateResults writes an
 * overview and then one chapter per AnalysisResultsGroup that GetAnalysisGroups yields. The
 * section builders return a title, a SimpleTable, an optional picture and a table list through out
 * parameters, and the callers write heading, picture and table in that order. Written tables are
 * collected into a closing explanation table, and the nonlinear tables keep only the row with the
 * largest GetMax value per group key.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using CI.Common.CheckMember;
using CI.Common.UnitConverters;
using GALVENO.Services.CheckResults;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Loading.Types;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.Concrete.Results;
using SyneLin.Connections.Structure;
using SyneLin.WsLibCssService;
using PrideZa.ReportTools;
using PrideZa.ReportTools.ReportBuilder;
using PrideZa.ReportTools.ReportModel;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Presentation.ResultsData;
using PrideZa.Structure.Results;
using AnalysisModel;

namespace PrideZa.SMember.Services.Report
{
    public partial class ResultsSection : ReportSection
    {
        /// <summary>
        /// Heading level for group names and for the chapter headings of the nonlinear tables; the
        /// section titles that follow use SectionLevel, one level lower.
        /// </summary>
        private const int ChapterLevel = 2;

        /// <summary>
        /// Heading level for each section title, for the explanation-table heading and for the
        /// headings written ahead of nonlinear tables.
        /// </summary>
        private const int SectionLevel = 3;

        /// <summary>
        /// Forwards the culture unchanged to ReportSection.
        /// </summary>
        public ResultsSection(CultureInfo culture)
            : base(culture)
        {
        }

        /// <summary>
        /// Entry point of the section: it reads the material type from presentationData and sends
        /// steel to the check chapters and every other material to the general analysis results.
        /// </summary>
        public override void Create(IPresentationData presentationData, string outputDirectory,
            IReportBuilder builder, CancellationToken token)
        {
            // Only MaterialType.Steel takes the check path; any other value falls through to
            // CreateResults.
            if (BitmapEventArgsXmlFileInvoker.UpdateDirectory(presentationData) == MaterialType.Steel)
            {
                this.CreateCheckResults(presentationData, builder, outputDirectory, token);
                // The return keeps the steel path from also writing the general results below.
                return;
            }

            // Non-steel materials get the overview, then the grouped analysis results.
            this.CreateResults(presentationData, outputDirectory, builder, token);
        }

        /// <summary>
        /// Writes the level-1 chapter header that opens the general results. When no check results
        /// can be read from presentationData, it adds an extra SectionLevel heading. The token is
        /// handed to DomainHelperXmlFileInvoker by reference before anything is written.
        /// </summary>
        private void CreateOverview(IPresentationData presentationData, string outputDirectory, IReportBuilder builder, CancellationToken token)
        {
            DomainHelperXmlFileInvoker.UpdateDirectory(ref token);
            ISubStructure subStructure = null;
            // subStructure starts as null, so it stays null unless the lookup assigns it through
            // the ref argument.
            PcitureLoaderXmlFileInvoker.UpdateDirectory(StreamOptionsXmlFileInvoker.UpdateDirectory(presentationData).GetContainer<ISubStructure>(), PathTypeXmlFileInvoker.UpdateDirectory(presentationData), ref subStructure);

            // This heading goes to builder before the chapter header that is built below.
            VectorResolverDirectorySerializer.UpdateDirectory(builder, Page.UpdateDirectory(34602));
            // The description joins a Page text with the string form of
            // ConnectionSerializerXmlFileInvoker's value, and is set as the header's description
            // below.
            string description = ControlSerializer.UpdateDirectory(Page.UpdateDirectory(51889), ConnectionSerializerXmlFileInvoker.UpdateDirectory().ToString());

            // The header is given its level, title and description before
            // DeviceLoaderDirectorySerializer adds it to builder, so the header reaches builder
            // complete.
            ChapterHeader header = TreeNodeFactoryDirectorySerializer.UpdateDirectory();
            ControlTypeDirectorySerializer.UpdateDirectory(header, 1);
            CommandStackDirectorySerializer.UpdateDirectory(header, base.UpdateDirectory(Page.UpdateDirectory(42682), IconQueueDirectorySerializer.UpdateDirectory()));
            DeviceConverterDirectorySerializer.UpdateDirectory(header, description);
            DeviceLoaderDirectorySerializer.UpdateDirectory(builder, header);

            SMemberCheckResults checkResults = null;
            // Guards against a null presentationData and, below, a null result set; in either case
            // checkResults stays null.
            if (presentationData != null)
            {
                var results = TreeNodeSiteXmlFileInvoker.UpdateDirectory(presentationData);
                if (results != null)
                {
                    // ActivatorEventArgs.ExitAddin turns the raw results into SMemberCheckResults,
                    // and it is called only when results is not null.
                    checkResults = ActivatorEventArgs.ExitAddin(results);
                }
            }

            // The extra SectionLevel heading is written only when no check results were found;
            // otherwise the overview ends with the chapter header.
            if (checkResults == null)
            {
                DeploymentStackDirectorySerializer.UpdateDirectory(builder, SectionLevel, base.UpdateDirectory(Page.UpdateDirectory(42391), null));
            }
        }

        /// <summary>
        /// Builds the eigenvalue section for CreateResults: an optional picture of the lowest
        /// eigenvalue, and a table whose layout depends on the count read from the first eigen
        /// array. Every out value first gets an empty default. Under ReportPresentation.None the
        /// caller therefore receives an empty title, a null image and the empty table. The picture
        /// needs a setting other than None and the flag from ToolbarSetDirectorySerializer; the
        /// table needs a setting other than Summary.
        /// </summary>
        private void CreateEigenValuesSection(IPresentationData presentationData, string outputDirectory, IReportBuilder builder, AnalysisResultsGroup group, IEnumerable<EigenValueData> eigenValues, out string title, out ImageBox image, out SimpleTable table, out List<SimpleTable> tables)
        {
            // The defaults are set first because C# requires every out parameter to be assigned on
            // each return path, including the early return below.
            tables = PackageDesignerDirectorySerializer.UpdateDirectory();
            table = PaneTreeDirectorySerializer.UpdateDirectory();
            title = string.Empty;
            image = null;

            if (ToolbarProviderDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)) != ReportPresentation.None)
            {
                if (ToolbarSetDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)))
                {
                    // Picks the entry with the smallest value from
                    // SymbolProviderDirectorySerializer; when this yields null, the picture is
                    // skipped and image stays null.
                    EigenValueData lowest = GALVENO.Extension.MinByOrDefault<EigenValueData>(eigenValues, x => SymbolProviderDirectorySerializer.UpdateDirectory(x), 1e-06);
                    if (lowest != null)
                    {
                        ImageBox imageBox = GroupSiteDirectorySerializer.UpdateDirectory();
                        AssemblyServiceDirectorySerializer.UpdateDirectory(imageBox, ImageBox.ImageSizeMode.AutoSize);
                        // The picture is requested with outputDirectory, the lowest entry's key
                        // from XmlFileFactoryXmlFileInvoker, mode 1, ResultsType.EigenShape and
                        // SolverAnalysisType.LBA.
                        DatabaseEditorDirectorySerializer.UpdateDirectory(imageBox, MethodAttributeDirectorySerializer.UpdateDirectory(outputDirectory, presentationData, XmlFileFactoryXmlFileInvoker.UpdateDirectory(lowest), 1, ResultsType.EigenShape, SolverAnalysisType.LBA, true));
                        // The caption combines two Page-based texts with the same key of the
                        // lowest entry, so caption and picture refer to the same entry.
                        ToolbarEditorDirectorySerializer.UpdateDirectory(imageBox, StubEditorXmlFileInvoker.UpdateDirectory(Page.UpdateDirectory(51904), base.UpdateDirectory(Page.UpdateDirectory(51939), IconQueueDirectorySerializer.UpdateDirectory()), (object)XmlFileFactoryXmlFileInvoker.UpdateDirectory(lowest), base.UpdateDirectory(Page.UpdateDirectory(51968), IconQueueDirectorySerializer.UpdateDirectory())));
                        image = imageBox;
                    }
                }
            }

            // Summary suppresses the table but not the picture, so under Summary only image can be
            // set and title stays empty.
            if (ToolbarProviderDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)) != ReportPresentation.Summary)
            {
                title = base.UpdateDirectory(Page.UpdateDirectory(51993), IconQueueDirectorySerializer.UpdateDirectory());
                // First throws InvalidOperationException when there are no eigen arrays. The count
                // read from this first array decides the table layout for every load.
                KeyValuePair<int, EigenArray> firstEigen = ToolbarInfo.UpdateDirectory(OutlineQueue.UpdateDirectory(ActivatorEventArgs.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(presentationData)))).First();
                // A count of 4 takes this branch and gives one row per load with value columns 1
                // to 4. A count of 9 or more switches to one row per mode, with one column per
                // load.
                if (ToolboxInvokerDirectorySerializer.UpdateDirectory(DockingPaneProviderDirectorySerializer.UpdateDirectory(ref firstEigen)) < 9)
                {
                    // Groups entries by the key from XmlFileFactoryXmlFileInvoker. Entries (k1,
                    // 2.1), (k1, 3.4) and (k2, 1.8) give two rows with values [2.1, 3.4] and
                    // [1.8], and each row takes its load text from the group's first entry. The
                    // query is deferred and only runs when the table is built.
                    var rows = eigenValues.GroupBy(x => XmlFileFactoryXmlFileInvoker.UpdateDirectory(x))
                        .Select(grouped => new
                        {
                            Load = DomainLayoutDirectorySerializer.UpdateDirectory(grouped.First()),
                            Values = grouped.Select(x => SymbolProviderDirectorySerializer.UpdateDirectory(x)).ToArray()
                        });
                    // The column count passed to GetEigenValueColumns comes from this second read
                    // of the first eigen array, not from the value tested above.
                    firstEigen = ToolbarInfo.UpdateDirectory(OutlineQueue.UpdateDirectory(ActivatorEventArgs.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(presentationData)))).First();
                    // With a count of 4, GetEigenValueColumns returns five columns: one leading
                    // column and value columns numbered 1 to 4.
                    table = OutlineHelperDirectorySerializer.UpdateDirectory(rows, this.GetEigenValueColumns(ToolboxInvokerDirectorySerializer.UpdateDirectory(DockingPaneProviderDirectorySerializer.UpdateDirectory(ref firstEigen))));
                    // Returning here keeps the per-mode table below from replacing this table.
                    return;
                }

                // For larger counts, rows are grouped by the key from ActivatorListXmlFileInvoker
                // instead, one row per key. GroupBy keeps each group's values in the order they
                // appear in eigenValues.
                var modeRows = eigenValues.GroupBy(x => ActivatorListXmlFileInvoker.UpdateDirectory(x))
                    .Select(grouped => new
                    {
                        Mode = FormListDirectorySerializer.UpdateDirectory(grouped),
                        Values = grouped.Select(x => SymbolProviderDirectorySerializer.UpdateDirectory(x)).ToArray()
                    });
                // Load names are taken once each from the entries whose name passes the filter,
                // giving one column per load.
                string[] loadNames = eigenValues
                    .Where(x => !MethodEventArgs.UpdateDirectory(DomainLayoutDirectorySerializer.UpdateDirectory(x)))
                    .Select(x => DomainLayoutDirectorySerializer.UpdateDirectory(x))
                    .Distinct()
                    .ToArray();
                // Column i of the mode table reads index i of each row's values. It therefore
                // matches loadNames only when each mode group holds one entry per load, in the
                // same order.
                table = OutlineHelperDirectorySerializer.UpdateDirectory(modeRows, this.GetModeColumns(loadNames));
            }
        }

        /// <summary>
        /// Check-path counterpart of CreateEigenValuesSection, used by the LBA block of
        /// CreateCheckResults. It differs in three ways: image starts as a new ImageBox instead of
        /// null, the picture request passes the lowest entry's ActivatorListXmlFileInvoker key
        /// where the other method passes 1, and the analysis type is LbaCheck. The out parameters
        /// also come in a different order, with image last.
        /// </summary>
        private void CreateCheckEigenValuesSection(IPresentationData presentationData, string outputDirectory, IReportBuilder builder, AnalysisResultsGroup group, IEnumerable<EigenValueData> eigenValues, out string title, out SimpleTable table, out List<SimpleTable> tables, out ImageBox image)
        {
            tables = PackageDesignerDirectorySerializer.UpdateDirectory();
            table = PaneTreeDirectorySerializer.UpdateDirectory();
            title = string.Empty;
            // Because image starts as a new ImageBox rather than null, the caller cannot use a
            // null test to tell whether a picture was made.
            image = GroupSiteDirectorySerializer.UpdateDirectory();

            if (ToolbarProviderDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)) != ReportPresentation.None)
            {
                if (ToolbarSetDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)))
                {
                    EigenValueData lowest = GALVENO.Extension.MinByOrDefault<EigenValueData>(eigenValues, x => SymbolProviderDirectorySerializer.UpdateDirectory(x), 1e-06);
                    if (lowest != null)
                    {
                        ImageBox imageBox = GroupSiteDirectorySerializer.UpdateDirectory();
                        AssemblyServiceDirectorySerializer.UpdateDirectory(imageBox, ImageBox.ImageSizeMode.AutoSize);
                        // Same request as the LBA path, except for the lowest entry's mode key and
                        // SolverAnalysisType.LbaCheck.
                        DatabaseEditorDirectorySerializer.UpdateDirectory(imageBox, MethodAttributeDirectorySerializer.UpdateDirectory(outputDirectory, presentationData, XmlFileFactoryXmlFileInvoker.UpdateDirectory(lowest), ActivatorListXmlFileInvoker.UpdateDirectory(lowest), ResultsType.EigenShape, SolverAnalysisType.LbaCheck, true));
                        ToolbarEditorDirectorySerializer.UpdateDirectory(imageBox, StubEditorXmlFileInvoker.UpdateDirectory(Page.UpdateDirectory(51904), base.UpdateDirectory(Page.UpdateDirectory(51939), IconQueueDirectorySerializer.UpdateDirectory()), (object)XmlFileFactoryXmlFileInvoker.UpdateDirectory(lowest), base.UpdateDirectory(Page.UpdateDirectory(51968), IconQueueDirectorySerializer.UpdateDirectory())));
                        image = imageBox;
                    }
                }
            }

            // From here on the table logic matches CreateEigenValuesSection, including the
            // threshold of 9 on the count from the first eigen array.
            if (ToolbarProviderDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)) != ReportPresentation.Summary)
            {
                title = base.UpdateDirectory(Page.UpdateDirectory(51993), IconQueueDirectorySerializer.UpdateDirectory());
                KeyValuePair<int, EigenArray> firstEigen = ToolbarInfo.UpdateDirectory(OutlineQueue.UpdateDirectory(ActivatorEventArgs.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(presentationData)))).First();
                // Below 9, this method gives one row per load with numbered columns; from 9 upward
                // it gives one row per mode with one column per load.
                if (ToolboxInvokerDirectorySerializer.UpdateDirectory(DockingPaneProviderDirectorySerializer.UpdateDirectory(ref firstEigen)) < 9)
                {
                    var rows = eigenValues.GroupBy(x => XmlFileFactoryXmlFileInvoker.UpdateDirectory(x))
                        .Select(grouped => new
                        {
                            Load = DomainLayoutDirectorySerializer.UpdateDirectory(grouped.First()),
                            Values = grouped.Select(x => SymbolProviderDirectorySerializer.UpdateDirectory(x)).ToArray()
                        });
                    firstEigen = ToolbarInfo.UpdateDirectory(OutlineQueue.UpdateDirectory(ActivatorEventArgs.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(presentationData)))).First();
                    table = OutlineHelperDirectorySerializer.UpdateDirectory(rows, this.GetEigenValueColumns(ToolboxInvokerDirectorySerializer.UpdateDirectory(DockingPaneProviderDirectorySerializer.UpdateDirectory(ref firstEigen))));
                    return;
                }

                var modeRows = eigenValues.GroupBy(x => ActivatorListXmlFileInvoker.UpdateDirectory(x))
                    .Select(grouped => new
                    {
                        Mode = FormListDirectorySerializer.UpdateDirectory(grouped),
                        Values = grouped.Select(x => SymbolProviderDirectorySerializer.UpdateDirectory(x)).ToArray()
                    });
                // Load names are filtered and de-duplicated the same way as in
                // CreateEigenValuesSection, giving one column per remaining name.
                string[] loadNames = eigenValues
                    .Where(x => !MethodEventArgs.UpdateDirectory(DomainLayoutDirectorySerializer.UpdateDirectory(x)))
                    .Select(x => DomainLayoutDirectorySerializer.UpdateDirectory(x))
                    .Distinct()
                    .ToArray();
                table = OutlineHelperDirectorySerializer.UpdateDirectory(modeRows, this.GetModeColumns(loadNames));
            }
        }

        /// <summary>
        /// Builds the plate section for MNA and GMNIA groups. The equivalent-stress and
        /// plastic-strain pictures go straight to builder. Under Detailed, the full plate table is
        /// also written with its own heading and added to tables. In every matching case, the
        /// returned title and table are the plate summary, which the caller writes next. Other
        /// analysis types, or a matching setting of None, get the empty defaults.
        /// </summary>
        private void CreatePlatesSection(IPresentationData presentationData, string outputDirectory, IReportBuilder builder, AnalysisResultsGroup group, PlatesResultData plates, out string title, out SimpleTable table, out List<SimpleTable> tables)
        {
            tables = PackageDesignerDirectorySerializer.UpdateDirectory();
            table = PaneTreeDirectorySerializer.UpdateDirectory();
            title = string.Empty;

            // && binds tighter than ||, so this reads as (MNA and its setting is not None) or
            // (GMNIA and its own setting is not None). Each analysis type is therefore gated by a
            // different setting.
            if (DriveProviderDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)) != ReportPresentation.None && group.AnalysisType == SolverAnalysisType.MNA ||
                FileStackDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)) != ReportPresentation.None && group.AnalysisType == SolverAnalysisType.GMNIA)
            {
                // The picture flag also comes from a different setting per type:
                // MethodInvokerDirectorySerializer for MNA and
                // OutlineSerializerDirectorySerializer for GMNIA.
                if (group.AnalysisType == SolverAnalysisType.MNA && MethodInvokerDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)) ||
                    group.AnalysisType == SolverAnalysisType.GMNIA && OutlineSerializerDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)))
                {
                    // A single plate result, taken from the plate data, serves both pictures
                    // below.
                    PlateResultData plateResult = LineProvider.UpdateDirectory(NetworkHelperXmlFileInvoker.UpdateDirectory(plates));

                    ImageBox stressImage = GroupSiteDirectorySerializer.UpdateDirectory();
                    AssemblyServiceDirectorySerializer.UpdateDirectory(stressImage, ImageBox.ImageSizeMode.AutoSize);
                    // Mode 1 and the last argument false are used for the stress picture; the
                    // strain picture below passes true.
                    DatabaseEditorDirectorySerializer.UpdateDirectory(stressImage, MethodAttributeDirectorySerializer.UpdateDirectory(outputDirectory, presentationData, FormOptionsXmlFileInvoker.UpdateDirectory(plateResult), 1, ResultsType.EquivalentStress, SolverAnalysisType.MNA, false));
                    ToolbarEditorDirectorySerializer.UpdateDirectory(stressImage, ComponentLayout.UpdateDirectory(Page.UpdateDirectory(52010), EmulatorSiteDirectorySerializer.UpdateDirectory(), (object)FormOptionsXmlFileInvoker.UpdateDirectory(plateResult)));
                    // The pictures are added to builder inside this method, before the caller
                    // writes the section heading, so they come ahead of the section title.
                    NodeScopeDirectorySerializer.UpdateDirectory(builder, stressImage);

                    ImageBox strainImage = GroupSiteDirectorySerializer.UpdateDirectory();
                    AssemblyServiceDirectorySerializer.UpdateDirectory(strainImage, ImageBox.ImageSizeMode.AutoSize);
                    DatabaseEditorDirectorySerializer.UpdateDirectory(strainImage, MethodAttributeDirectorySerializer.UpdateDirectory(outputDirectory, presentationData, FormOptionsXmlFileInvoker.UpdateDirectory(plateResult), 1, ResultsType.PlasticStrain, SolverAnalysisType.MNA, true));
                    ToolbarEditorDirectorySerializer.UpdateDirectory(strainImage, ComponentLayout.UpdateDirectory(Page.UpdateDirectory(52010), AspectOptionsDirectorySerializer.UpdateDirectory(), (object)FormOptionsXmlFileInvoker.UpdateDirectory(plateResult)));
                    NodeScopeDirectorySerializer.UpdateDirectory(builder, strainImage);
                }

                // Detailed is checked with the same pairing of analysis type and setting as above.
                if (group.AnalysisType == SolverAnalysisType.MNA && DriveProviderDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)) == ReportPresentation.Detailed ||
                    group.AnalysisType == SolverAnalysisType.GMNIA && FileStackDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)) == ReportPresentation.Detailed)
                {
                    // The detailed table is written here in full: its SectionLevel heading, the
                    // table, and the DatabaseProviderDirectorySerializer call that follows each
                    // table. It is also recorded in tables for the explanation table.
                    title = base.UpdateDirectory(Page.UpdateDirectory(52031), IconQueueDirectorySerializer.UpdateDirectory());
                    SimpleTable plateTable = OutlineHelperDirectorySerializer.UpdateDirectory(NetworkHelperXmlFileInvoker.UpdateDirectory(plates), this.GetPlateColumns());
                    EmulatorFactoryDirectorySerializer.UpdateDirectory(plateTable, Page.UpdateDirectory(52044));
                    table = plateTable;
                    DeploymentStackDirectorySerializer.UpdateDirectory(builder, SectionLevel, title);
                    PathSetDirectorySerializer.UpdateDirectory(builder, table);
                    DatabaseProviderDirectorySerializer.UpdateDirectory(builder);
                    ProcessInfoDirectorySerializer.UpdateDirectory(tables, table);
                }

                // title and table are then overwritten with the summary, so the detailed table
                // never reaches the caller through the out values. The caller writes this summary
                // after the detailed table.
                title = base.UpdateDirectory(Page.UpdateDirectory(52055), IconQueueDirectorySerializer.UpdateDirectory());
                table = OutlineHelperDirectorySerializer.UpdateDirectory(OutlineLayoutXmlFileInvoker.UpdateDirectory(plates), this.GetPlateSummaryColumns());
            }
        }

        /// <summary>
        /// Builds the imperfection table for a GMNIA group from the rows produced by
        /// GetImperfectionRows. It runs only when the setting read through
        /// FileStackDirectorySerializer is neither None nor Summary; otherwise title and table keep
        /// their empty defaults.
        /// </summary>
        private void CreateImperfectionsSection(IPresentationData presentationData, string outputDirectory, IReportBuilder builder, AnalysisResultsGroup group, IEnumerable<EigenTableRow> rows, out string title, out SimpleTable table, out List<SimpleTable> tables)
        {
            tables = PackageDesignerDirectorySerializer.UpdateDirectory();
            table = PaneTreeDirectorySerializer.UpdateDirectory();
            title = string.Empty;

            if (FileStackDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)) != ReportPresentation.None &&
                FileStackDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)) != ReportPresentation.Summary)
            {
                title = base.UpdateDirectory(Page.UpdateDirectory(52076), ControlManagerXmlFileInvoker.UpdateDirectory());
                // The number of value columns comes from the first row, and rows.First() throws
                // InvalidOperationException on an empty sequence. A first row with three values
                // gives two leading columns and columns 1 to 3. Because rows is a deferred
                // iterator, First runs it for one row and the table build runs it again from the
                // start.
                SimpleTable imperfectionTable = OutlineHelperDirectorySerializer.UpdateDirectory(rows, this.GetImperfectionColumns(ServerLayoutDirectorySerializer.UpdateDirectory(rows.First().Values)));
                // Sets a Page text on the table before it is returned, as CreatePlatesSection does
                // for its detailed table.
                EmulatorFactoryDirectorySerializer.UpdateDirectory(imperfectionTable, Page.UpdateDirectory(39884));
                table = imperfectionTable;
            }
        }

        /// <summary>
        /// Writes the non-steel results. The overview comes first. Then each group gets a chapter
        /// heading before its first recognised item, and each item gets a section heading, an
        /// optional picture and a table. Items whose type matches no branch are skipped and do not
        /// trigger the heading. At the end, the collected tables feed an explanation table, which
        /// is written under its own heading when it has entries.
        /// </summary>
        private void CreateResults(IPresentationData presentationData, string outputDirectory, IReportBuilder builder, CancellationToken token)
        {
            this.CreateOverview(presentationData, outputDirectory, builder, token);
            // GetAnalysisGroups is an iterator, so its body runs as the loop below advances, not
            // at this call.
            IEnumerable<AnalysisResultsGroup> groups = this.GetAnalysisGroups(presentationData);
            List<SimpleTable> tables = PackageDesignerDirectorySerializer.UpdateDirectory();

            foreach (AnalysisResultsGroup group in groups)
            {
                // The token is handed to DomainHelperXmlFileInvoker once per group, before any of
                // the group's items are written.
                DomainHelperXmlFileInvoker.UpdateDirectory(ref token);
                // isFirst holds back the group heading until an item is recognised, so a group
                // whose items all fall through writes nothing at all.
                bool isFirst = true;
                foreach (object item in group.Items)
                {
                    SimpleTable table;
                    string title;
                    ImageBox image = null;

                    // The type tests are tried in this order and the first match wins, so
                    // AnalysisItemData sequences are checked before plates, eigenvalues and
                    // imperfection rows.
                    if (item is IEnumerable<AnalysisItemData> analysisItems)
                    {
                        // Analysis item lists need no helper: a fixed title and the two columns
                        // from GetAnalysisItemColumns.
                        title = base.UpdateDirectory(Page.UpdateDirectory(43851), IconQueueDirectorySerializer.UpdateDirectory());
                        table = OutlineHelperDirectorySerializer.UpdateDirectory(analysisItems, this.GetAnalysisItemColumns());
                    }
                    else if (item is PlatesResultData plates)
                    {
                        // The plate section may already have written pictures and a detailed table
                        // to builder before it returns its summary.
                        this.CreatePlatesSection(presentationData, outputDirectory, builder, group, plates, out title, out table, out tables);
                    }
                    else if (item is IEnumerable<EigenValueData> eigenValues)
                    {
                        // Only this branch can set image; the other branches leave it null.
                        this.CreateEigenValuesSection(presentationData, outputDirectory, builder, group, eigenValues, out title, out image, out table, out tables);
                    }
                    else if (item is IEnumerable<EigenTableRow> rows)
                    {
                        // The imperfection rows come from GetImperfectionRows through the GMNIA
                        // group's items.
                        this.CreateImperfectionsSection(presentationData, outputDirectory, builder, group, rows, out title, out table, out tables);
                    }
                    else
                    {
                        // An unknown item type is skipped before isFirst is touched, so it cannot
                        // open the chapter.
                        continue;
                    }

                    if (isFirst)
                    {
                        DeploymentStackDirectorySerializer.UpdateDirectory(builder, ChapterLevel, group.Name);
                        isFirst = false;
                    }

                    // The title is written even when empty, which happens when a section's setting
                    // leaves its defaults in place.
                    DeploymentStackDirectorySerializer.UpdateDirectory(builder, SectionLevel, title);
                    if (image != null)
                    {
                        NodeScopeDirectorySerializer.UpdateDirectory(builder, image);
                    }

                    // Each table is written, followed by the DatabaseProviderDirectorySerializer
                    // call on builder, and then recorded in tables.
                    PathSetDirectorySerializer.UpdateDirectory(builder, table);
                    DatabaseProviderDirectorySerializer.UpdateDirectory(builder);
                    ProcessInfoDirectorySerializer.UpdateDirectory(tables, table);
                }
            }

            // The explanation table is built only when tables has entries, and it is written only
            // when ImageDirectorySerializer reports entries for the resulting report.
            if (SelectionSetDirectorySerializer.UpdateDirectory(tables) > 0)
            {
                ExplanationTable report = StoreProviderDirectorySerializer.UpdateDirectory(tables);
                if (ImageDirectorySerializer.UpdateDirectory(report).Any())
                {
                    DeploymentStackDirectorySerializer.UpdateDirectory(builder, SectionLevel, base.UpdateDirectory(Page.UpdateDirectory(39306), IconQueueDirectorySerializer.UpdateDirectory()));
                    PathSetDirectorySerializer.UpdateDirectory(builder, report);
                }
            }
        }

        /// <summary>
        /// Lazily yields up to three groups, in the order MNA, LBA, GMNIA. Each group is yielded
        /// only when its results are present and its ReportPresentation setting is not None.
        /// Because this is an iterator, every enumeration reruns the lookups from presentationData.
        /// Group names are built from Page texts, and Items holds objects that the callers match by
        /// runtime type.
        /// </summary>
        private IEnumerable<AnalysisResultsGroup> GetAnalysisGroups(IPresentationData presentationData)
        {
            SMemberCheckResults checkResults = ActivatorEventArgs.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(presentationData));
            // as leaves model null when the data is not an ISteelStructureModel; the name lookup
            // and the item builders then receive null.
            ISteelStructureModel model = ViewAttributeXmlFileInvoker.UpdateDirectory(presentationData) as ISteelStructureModel;
            IDictionary<int, string> loadNames = ResourceEditorXmlFileInvoker.UpdateDirectory(model);

            // The MNA group holds an analysis item list and plate data, both labelled through
            // loadNames.
            if (AssemblyManagerXmlFileInvoker.UpdateDirectory(checkResults) != null &&
                DriveProviderDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)) != ReportPresentation.None)
            {
                yield return new AnalysisResultsGroup
                {
                    AnalysisType = SolverAnalysisType.MNA,
                    Name = AssistantSettings.UpdateDirectory(base.UpdateDirectory(Page.UpdateDirectory(56275), PathListDirectorySerializer.UpdateDirectory()), Page.UpdateDirectory(21709), base.UpdateDirectory(Page.UpdateDirectory(56292), PathListDirectorySerializer.UpdateDirectory()), Page.UpdateDirectory(21714)),
                    Items = new object[]
                    {
                        TemplateProviderXmlFileInvoker.UpdateDirectory(SymbolSetXmlFileInvoker.UpdateDirectory(PluginInvokerXmlFileInvoker.UpdateDirectory(AssemblyManagerXmlFileInvoker.UpdateDirectory(checkResults))), loadNames),
                        DockingPaneInfoXmlFileInvoker.UpdateDirectory(VectorConverterXmlFileInvoker.UpdateDirectory(AssemblyManagerXmlFileInvoker.UpdateDirectory(checkResults)), loadNames, model, ActivatorDirectorySerializer.UpdateDirectory(presentationData), null, true)
                    }
                };
            }

            // The same stability results also feed the imperfection rows of the GMNIA group below.
            StabilityAnalysisResults stabilityResults = OutlineQueue.UpdateDirectory(checkResults);
            // Null stability results, or an eigen collection counting 0, leave hasEigenValues
            // false and skip the LBA group whatever the setting says.
            bool hasEigenValues = stabilityResults != null && CommandQueueDirectorySerializer.UpdateDirectory(ToolbarInfo.ExitAddin(stabilityResults)) > 0;
            if (hasEigenValues && ToolbarProviderDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)) != ReportPresentation.None)
            {
                yield return new AnalysisResultsGroup
                {
                    AnalysisType = SolverAnalysisType.LBA,
                    Name = AssistantSettings.UpdateDirectory(base.UpdateDirectory(Page.UpdateDirectory(56311), PathListDirectorySerializer.UpdateDirectory()), Page.UpdateDirectory(21709), base.UpdateDirectory(Page.UpdateDirectory(56328), PathListDirectorySerializer.UpdateDirectory()), Page.UpdateDirectory(21714)),
                    Items = new object[]
                    {
                        RegistryXmlFileInvoker.UpdateDirectory(OutlineQueue.UpdateDirectory(checkResults), loadNames)
                    }
                };
            }

            // The GMNIA group holds an item list, imperfection rows from GetImperfectionRows, then
            // plate data, and CreateResults writes its sections in that order.
            if (FunctionDesignerXmlFileInvoker.UpdateDirectory(checkResults) != null &&
                FileStackDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)) != ReportPresentation.None)
            {
                yield return new AnalysisResultsGroup
                {
                    AnalysisType = SolverAnalysisType.GMNIA,
                    Name = AssistantSettings.UpdateDirectory(base.UpdateDirectory(Page.UpdateDirectory(56347), PathListDirectorySerializer.UpdateDirectory()), Page.UpdateDirectory(21709), base.UpdateDirectory(Page.UpdateDirectory(56368), PathListDirectorySerializer.UpdateDirectory()), Page.UpdateDirectory(21714)),
                    Items = new object[]
                    {
                        TemplateProviderXmlFileInvoker.UpdateDirectory(SymbolSetXmlFileInvoker.UpdateDirectory(PluginInvokerXmlFileInvoker.UpdateDirectory(FunctionDesignerXmlFileInvoker.UpdateDirectory(checkResults))), loadNames),
                        this.GetImperfectionRows(model, OutlineQueue.UpdateDirectory(checkResults), loadNames),
                        DockingPaneInfoXmlFileInvoker.UpdateDirectory(VectorConverterXmlFileInvoker.UpdateDirectory(FunctionDesignerXmlFileInvoker.UpdateDirectory(checkResults)), loadNames, model, ActivatorDirectorySerializer.UpdateDirectory(presentationData), null, true)
                    }
                };
            }
        }

        /// <summary>
        /// Lazily yields rows in the load cases' order. For each case it yields one row of
        /// formatted eigen factors, then one row per imperfection of that case. Two load cases with
        /// one imperfection each give four rows: factors, imperfection, factors, imperfection. All
        /// rows of a case share the Load text that loadNames gives for the case id.
        /// </summary>
        private IEnumerable<EigenTableRow> GetImperfectionRows(ISteelStructureModel model, StabilityAnalysisResults stabilityResults, IDictionary<int, string> loadNames)
        {
            ILoadingModel loading = MemoryEventArgsDirectorySerializer.UpdateDirectory(model);
            List<ILoadCase> loadCases = BuilderQueueXmlFileInvoker.UpdateDirectory(loading);
            CoeffConverter alfaUnit = ComponentInvokerDirectorySerializer.UpdateDirectory();
            PLConverter amplUnit = RegistryDirectorySerializer.UpdateDirectory();
            // Both unit labels are formatted once, from the value 1, and each is reused as the
            // last part of every row name of its kind.
            object alfaUnitLabel = OptionsTable.UpdateDirectory(alfaUnit, (object)1d, typeof(string), Page.UpdateDirectory(51860), null);
            object amplUnitLabel = OptionsTable.UpdateDirectory(amplUnit, (object)1d, typeof(string), Page.UpdateDirectory(51860), null);

            foreach (ILoadCase loadCase in loadCases)
            {
                // The eigen array is looked up by the load case id, and each of its entries
                // becomes one string formatted through alfaUnit.
                EigenArray eigenArray = DockingPaneQueueDirectorySerializer.UpdateDirectory(ToolbarInfo.UpdateDirectory(stabilityResults), ResourceLoader.UpdateDirectory(loadCase));
                object[] factors = PluginContextDirectorySerializer.UpdateDirectory(eigenArray)
                    .Select(x => OptionsTable.UpdateDirectory(alfaUnit, (object)x, typeof(string), Page.UpdateDirectory(21694), null))
                    .ToArray();

                // The factor row comes before the imperfection rows of the same case, which keeps
                // each case's rows together in the table.
                yield return new EigenTableRow
                {
                    Load = OptionsTableDirectorySerializer.UpdateDirectory(loadNames, ResourceLoader.UpdateDirectory(loadCase)),
                    Name = ComponentLayout.UpdateDirectory(Page.UpdateDirectory(56391), base.UpdateDirectory(Page.UpdateDirectory(37856), null), alfaUnitLabel),
                    Values = factors
                };

                // Each imperfection value is mapped through FileDesignerDirectorySerializer and
                // then formatted through amplUnit.
                foreach (IImperfection imperfection in EditorLayoutXmlFileInvoker.UpdateDirectory(loadCase))
                {
                    yield return new EigenTableRow
                    {
                        Load = OptionsTableDirectorySerializer.UpdateDirectory(loadNames, ResourceLoader.UpdateDirectory(loadCase)),
                        Name = ComponentLayout.UpdateDirectory(Page.UpdateDirectory(56391), base.UpdateDirectory(Page.UpdateDirectory(37548), null), amplUnitLabel),
                        Values = DirectoryResolverXmlFileInvoker.UpdateDirectory(imperfection)
                            .Select(x => OptionsTable.UpdateDirectory(amplUnit, (object)FileDesignerDirectorySerializer.UpdateDirectory(x), typeof(string), Page.UpdateDirectory(21694), null))
                            .ToArray()
                    };
                }
            }
        }

        /// <summary>
        /// Builds the mode-table columns: one centred leading column, then one centred column per
        /// load name, where column i is built from index i and the name at i with a CoeffConverter.
        /// Two load names give three columns, and the second column is built from index 0 and the
        /// first name.
        /// </summary>
        private IEnumerable<TableColumnDefinition> GetModeColumns(IList<string> loadNames)
        {
            // The capacity is the name count plus one, for the leading column.
            List<TableColumnDefinition> columns = ControlAttributeDirectorySerializer.UpdateDirectory(AssemblyTypeDirectorySerializer.UpdateDirectory(loadNames) + 1);
            TableColumnDefinition modeColumn = LineQueueDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(29072), base.UpdateDirectory(Page.UpdateDirectory(52103), IconQueueDirectorySerializer.UpdateDirectory()), null);
            ToolboxHelperDirectorySerializer.UpdateDirectory(modeColumn, HorizontalAlignment.Center);
            BookmarkTreeDirectorySerializer.UpdateDirectory(columns, modeColumn);

            CoeffConverter converter = ComponentInvokerDirectorySerializer.UpdateDirectory();
            int index = 0;
            // The count is read again on every pass, so loadNames must not change while the loop
            // runs.
            while (index < AssemblyTypeDirectorySerializer.UpdateDirectory(loadNames))
            {
                TableColumnDefinition column = DomainFactoryDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52128), index, PathEditorDirectorySerializer.UpdateDirectory(loadNames, index), converter);
                ToolboxHelperDirectorySerializer.UpdateDirectory(column, HorizontalAlignment.Center);
                BookmarkTreeDirectorySerializer.UpdateDirectory(columns, column);
                index++;
            }

            return columns;
        }

        /// <summary>
        /// Builds one leading column followed by count value columns; column i uses index i and a
        /// label built from i + 1. A count of 3 gives four columns, labelled from 1, 2 and 3 after
        /// the first, and a count of 0 leaves only the leading column.
        /// </summary>
        private IEnumerable<TableColumnDefinition> GetEigenValueColumns(int count)
        {
            List<TableColumnDefinition> columns = ControlAttributeDirectorySerializer.UpdateDirectory(count + 1);
            BookmarkTreeDirectorySerializer.UpdateDirectory(columns, LineQueueDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(39884), base.UpdateDirectory(Page.UpdateDirectory(52141), IconQueueDirectorySerializer.UpdateDirectory()), null));

            CoeffConverter converter = ComponentInvokerDirectorySerializer.UpdateDirectory();
            for (int i = 0; i < count; i++)
            {
                int number = i + 1;
                // number is a local copy because the label helper takes it by ref.
                TableColumnDefinition column = DomainFactoryDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52128), i, PackageTable.UpdateDirectory(ref number), converter);
                ToolboxHelperDirectorySerializer.UpdateDirectory(column, HorizontalAlignment.Center);
                BookmarkTreeDirectorySerializer.UpdateDirectory(columns, column);
            }

            return columns;
        }

        /// <summary>
        /// Uses the same numbering as GetEigenValueColumns, but with two leading columns and a null
        /// converter on the value columns, since GetImperfectionRows already formats every value
        /// with its unit.
        /// </summary>
        private IEnumerable<TableColumnDefinition> GetImperfectionColumns(int count)
        {
            // The capacity is count plus the two leading columns.
            List<TableColumnDefinition> columns = ControlAttributeDirectorySerializer.UpdateDirectory(count + 2);
            BookmarkTreeDirectorySerializer.UpdateDirectory(columns, LineQueueDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(39884), base.UpdateDirectory(Page.UpdateDirectory(52141), IconQueueDirectorySerializer.UpdateDirectory()), null));
            BookmarkTreeDirectorySerializer.UpdateDirectory(columns, LineQueueDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(4134), Page.UpdateDirectory(21674), null));

            for (int i = 0; i < count; i++)
            {
                int number = i + 1;
                TableColumnDefinition column = DomainFactoryDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52128), i, PackageTable.UpdateDirectory(ref number), null);
                ToolboxHelperDirectorySerializer.UpdateDirectory(column, HorizontalAlignment.Center);
                BookmarkTreeDirectorySerializer.UpdateDirectory(columns, column);
            }

            return columns;
        }

        /// <summary>
        /// Builds the eight detailed plate columns in fixed positions. Index 3 uses the PLConverter
        /// from RegistryDirectorySerializer. Index 5 uses the stress converter that CreateNlaTable
        /// also uses, and index 6 uses the converter from ImageTypeDirectorySerializer. Index 7
        /// shows the status through FormatStatus.
        /// </summary>
        private IEnumerable<TableColumnDefinition> GetPlateColumns()
        {
            // The array size matches the eight assignments below; an index left unassigned would
            // stay null.
            TableColumnDefinition[] columns = new TableColumnDefinition[8];
            columns[0] = LineQueueDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52044), base.UpdateDirectory(Page.UpdateDirectory(52152), IconQueueDirectorySerializer.UpdateDirectory()), null);
            columns[1] = LineQueueDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(4134), base.UpdateDirectory(Page.UpdateDirectory(4134), IconQueueDirectorySerializer.UpdateDirectory()), null);
            columns[2] = LineQueueDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(26153), base.UpdateDirectory(Page.UpdateDirectory(51348), IconQueueDirectorySerializer.UpdateDirectory()), null);

            TableColumnDefinition column3 = LineQueueDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(29175), base.UpdateDirectory(Page.UpdateDirectory(52161), IconQueueDirectorySerializer.UpdateDirectory()), RegistryDirectorySerializer.UpdateDirectory());
            ToolboxHelperDirectorySerializer.UpdateDirectory(column3, HorizontalAlignment.Center);
            columns[3] = column3;

            columns[4] = LineQueueDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52190), base.UpdateDirectory(Page.UpdateDirectory(39884), IconQueueDirectorySerializer.UpdateDirectory()), null);

            TableColumnDefinition column5 = LineConverterDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52215), MenuInvokerDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52234)), ConnectionDesignerDirectorySerializer.UpdateDirectory(), base.UpdateDirectory(Page.UpdateDirectory(52215), IconQueueDirectorySerializer.UpdateDirectory()));
            ToolboxHelperDirectorySerializer.UpdateDirectory(column5, HorizontalAlignment.Center);
            columns[5] = column5;

            TableColumnDefinition column6 = LineConverterDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52251), MenuInvokerDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52270)), ImageTypeDirectorySerializer.UpdateDirectory(), base.UpdateDirectory(Page.UpdateDirectory(52251), IconQueueDirectorySerializer.UpdateDirectory()));
            ToolboxHelperDirectorySerializer.UpdateDirectory(column6, HorizontalAlignment.Center);
            columns[6] = column6;

            TableColumnDefinition statusColumn = LineQueueDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52287), base.UpdateDirectory(Page.UpdateDirectory(38044), IconQueueDirectorySerializer.UpdateDirectory()), null);
            ToolboxHelperDirectorySerializer.UpdateDirectory(statusColumn, HorizontalAlignment.Center);
            // Values in the status column pass through FormatStatus, so they must be booleans.
            PcitureProviderDirectorySerializer.UpdateDirectory(statusColumn, new Func<object, object>(this.FormatStatus));
            columns[7] = statusColumn;

            return columns;
        }

        /// <summary>
        /// Maps a boolean status to one of two texts: false gives the first, true the second. The
        /// cast throws InvalidCastException for a value that is not a bool, and
        /// NullReferenceException for null.
        /// </summary>
        private object FormatStatus(object value)
        {
            if (!(bool)value)
            {
                return base.UpdateDirectory(Page.UpdateDirectory(52300), IconQueueDirectorySerializer.UpdateDirectory());
            }

            return base.UpdateDirectory(Page.UpdateDirectory(52311), IconQueueDirectorySerializer.UpdateDirectory());
        }

        /// <summary>
        /// Three columns for the plate summary returned by CreatePlatesSection. The second uses the
        /// stress converter and the third the converter from ImageTypeDirectorySerializer, as in
        /// the detailed columns.
        /// </summary>
        private IEnumerable<TableColumnDefinition> GetPlateSummaryColumns()
        {
            return new TableColumnDefinition[]
            {
                LineQueueDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(26153), base.UpdateDirectory(Page.UpdateDirectory(51348), IconQueueDirectorySerializer.UpdateDirectory()), null),
                LineConverterDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(25917), MenuInvokerDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52316)), ConnectionDesignerDirectorySerializer.UpdateDirectory(), base.UpdateDirectory(Page.UpdateDirectory(25917), IconQueueDirectorySerializer.UpdateDirectory())),
                LineConverterDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(39794), MenuInvokerDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52331)), ImageTypeDirectorySerializer.UpdateDirectory(), base.UpdateDirectory(Page.UpdateDirectory(52350), IconQueueDirectorySerializer.UpdateDirectory()))
            };
        }

        /// <summary>
        /// Two columns for analysis item lists: a text column, and a centred value column using the
        /// CheckValueConverter from DockingPaneQueue.
        /// </summary>
        private IEnumerable<TableColumnDefinition> GetAnalysisItemColumns()
        {
            TableColumnDefinition[] columns = new TableColumnDefinition[2];
            columns[0] = LineQueueDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52190), base.UpdateDirectory(Page.UpdateDirectory(39884), IconQueueDirectorySerializer.UpdateDirectory()), null);

            TableColumnDefinition valueColumn = LineQueueDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(23273), base.UpdateDirectory(Page.UpdateDirectory(52381), IconQueueDirectorySerializer.UpdateDirectory()), DockingPaneQueue.UpdateDirectory());
            ToolboxHelperDirectorySerializer.UpdateDirectory(valueColumn, HorizontalAlignment.Center);
            columns[1] = valueColumn;

            return columns;
        }

        /// <summary>
        /// Writes a level-2 chapter header and one auto-sized picture of the check graph for
        /// resultId and analysisType. The member-check block calls it with SolverAnalysisType.None,
        /// and the MNA and GMNIA blocks with their check types.
        /// </summary>
        private void CreateCheckGraph(IPresentationData presentationData, string outputDirectory, IReportBuilder builder, SolverAnalysisType analysisType, int resultId)
        {
            string description = ControlSerializer.UpdateDirectory(Page.UpdateDirectory(51384), ConnectionSerializerXmlFileInvoker.UpdateDirectory().ToString());
            // The chapter title comes from PathConverterDirectorySerializer, while the description
            // joins a Page text with the same value that CreateOverview uses.
            string chapterName = PathConverterDirectorySerializer.UpdateDirectory();

            ChapterHeader header = TreeNodeFactoryDirectorySerializer.UpdateDirectory();
            ControlTypeDirectorySerializer.UpdateDirectory(header, 2);
            CommandStackDirectorySerializer.UpdateDirectory(header, chapterName);
            DeviceConverterDirectorySerializer.UpdateDirectory(header, description);
            DeviceLoaderDirectorySerializer.UpdateDirectory(builder, header);

            ImageBox imageBox = GroupSiteDirectorySerializer.UpdateDirectory();
            AssemblyServiceDirectorySerializer.UpdateDirectory(imageBox, ImageBox.ImageSizeMode.AutoSize);
            // Index 0 and CheckResultInx.Interaction are fixed, so only resultId and analysisType
            // change between calls.
            DatabaseEditorDirectorySerializer.UpdateDirectory(imageBox, ReferenceFactoryDirectorySerializer.UpdateDirectory(outputDirectory, presentationData, resultId, 0, ResultsType.CheckGraph, analysisType, CheckResultInx.Interaction));

            NodeScopeDirectorySerializer.UpdateDirectory(builder, imageBox);
            // This is the same trailing call on builder that follows each table elsewhere.
            DatabaseProviderDirectorySerializer.UpdateDirectory(builder);
        }

        /// <summary>
        /// Writes the nonlinear result tables in four blocks: ULS, SLS characteristic, SLS frequent
        /// and SLS quasi-permanent. Each block selects load-case ids by LoadCaseCheckType and
        /// filters the result sets to those ids. It then keeps the row with the largest GetMax per
        /// group key and writes a table when anything remains. The resultsTables variant opens a
        /// chapter, while the resultsSLS variant only adds a section, and every written table is
        /// gathered in tables.
        /// </summary>
        private void CreateNonlinearTables(IPresentationData presentationData, ISteelStructureModel model, IReportBuilder builder, Dictionary<int, ConcreteResults> results, out List<SimpleTable> tables)
        {
            tables = PackageDesignerDirectorySerializer.UpdateDirectory();
            IDictionary<int, string> loadNames = ResourceEditorXmlFileInvoker.UpdateDirectory(model);
            // Both result sets are built from the same results and the same collection taken from
            // presentationData; the second one also receives the model's combination names.
            IEnumerable<NLAResultTableData> resultsTables = QueueInfoXmlFileInvoker.UpdateDirectory(results, StubOptions.UpdateDirectory(NodeService.UpdateDirectory(DriveSettingsDirectorySerializer.UpdateDirectory(presentationData))), loadNames);
            IDictionary<int, string> combinationNames = ToolbarEventArgsDirectorySerializer.UpdateDirectory(model);
            IEnumerable<NLAResultTableData> resultsSLS = RegistrySerializerXmlFileInvoker.UpdateDirectory(results, StubOptions.UpdateDirectory(NodeService.UpdateDirectory(DriveSettingsDirectorySerializer.UpdateDirectory(presentationData))), loadNames, combinationNames);

            #region Ultimate

            // A deferred query, so each Contains call below enumerates the model's load cases
            // again. Both Ulsonly and Uls cases count as ULS here.
            IEnumerable<int> gmniaUlsLoads = BuilderQueueXmlFileInvoker.UpdateDirectory(MemoryEventArgsDirectorySerializer.UpdateDirectory(model))
                .OfType<IStructureLoadCase>()
                .Where(x => CommandFactoryXmlFileInvoker.UpdateDirectory(x) == LoadCaseCheckType.Ulsonly || CommandFactoryXmlFileInvoker.UpdateDirectory(x) == LoadCaseCheckType.Uls)
                .Select(x => ResourceLoader.UpdateDirectory(x));

            // With ULS ids {1, 3}, result rows for ids 1, 2 and 3 keep only those for 1 and 3.
            var ULS = resultsTables.Where(x => gmniaUlsLoads.Contains(PartitionTokenDirectorySerializer.UpdateDirectory(x)));
            // Count() runs the filter once, and the GroupBy below runs it again.
            if (ULS.Count() != 0)
            {
                // Rows that share a ReferenceOptionsDirectorySerializer key collapse to the one
                // with the highest GetMax. For example, values 0.8 and 1.1 for one key keep the
                // 1.1 row.
                var groupedResult = ULS.GroupBy(x => ReferenceOptionsDirectorySerializer.UpdateDirectory(x))
                    .Select(group => GALVENO.Extension.MaxByOrDefault<NLAResultTableData, double>(group, GetMax));
                SimpleTable table = this.CreateNlaTable(builder, groupedResult);
                // The chapter heading is written only when this block has rows, so an empty
                // category leaves no chapter.
                DeploymentStackDirectorySerializer.UpdateDirectory(builder, ChapterLevel, DiskInfoDirectorySerializer.UpdateDirectory());
                DeploymentStackDirectorySerializer.UpdateDirectory(builder, SectionLevel, RegistrySerializerDirectorySerializer.UpdateDirectory());
                PathSetDirectorySerializer.UpdateDirectory(builder, table);
                ProcessInfoDirectorySerializer.UpdateDirectory(tables, table);
            }

            // The second result set uses the same ULS ids. Its table gets only a section heading,
            // so it falls under whichever chapter was written last.
            var SLS_ULS = resultsSLS.Where(x => gmniaUlsLoads.Contains(PartitionTokenDirectorySerializer.UpdateDirectory(x)));
            if (SLS_ULS.Count() != 0)
            {
                var groupedResult = SLS_ULS.GroupBy(x => ReferenceOptionsDirectorySerializer.UpdateDirectory(x))
                    .Select(group => GALVENO.Extension.MaxByOrDefault<NLAResultTableData, double>(group, GetMax));
                SimpleTable table = this.CreateNlaSlsTable(builder, groupedResult);
                DeploymentStackDirectorySerializer.UpdateDirectory(builder, SectionLevel, FunctionManagerDirectorySerializer.UpdateDirectory());
                PathSetDirectorySerializer.UpdateDirectory(builder, table);
                ProcessInfoDirectorySerializer.UpdateDirectory(tables, table);
            }

            #endregion

            #region SLS Characteristic

            // Same pattern as the ULS block, for SlsCharacteristic load cases.
            IEnumerable<int> slsCharLoads = BuilderQueueXmlFileInvoker.UpdateDirectory(MemoryEventArgsDirectorySerializer.UpdateDirectory(model))
                .OfType<IStructureLoadCase>()
                .Where(x => CommandFactoryXmlFileInvoker.UpdateDirectory(x) == LoadCaseCheckType.SlsCharacteristic)
                .Select(x => ResourceLoader.UpdateDirectory(x));

            var SLS = resultsTables.Where(x => slsCharLoads.Contains(PartitionTokenDirectorySerializer.UpdateDirectory(x)));
            if (SLS.Count() != 0)
            {
                var groupedResult = SLS.GroupBy(x => ReferenceOptionsDirectorySerializer.UpdateDirectory(x))
                    .Select(group => GALVENO.Extension.MaxByOrDefault<NLAResultTableData, double>(group, GetMax));
                SimpleTable table = this.CreateNlaTable(builder, groupedResult);
                DeploymentStackDirectorySerializer.UpdateDirectory(builder, ChapterLevel, ToolbarScopeDirectorySerializer.UpdateDirectory());
                DeploymentStackDirectorySerializer.UpdateDirectory(builder, SectionLevel, RegistrySerializerDirectorySerializer.UpdateDirectory());
                PathSetDirectorySerializer.UpdateDirectory(builder, table);
                ProcessInfoDirectorySerializer.UpdateDirectory(tables, table);
            }

            // The second result set for characteristic cases is filtered by the same ids and
            // written under a section heading only.
            var SLS_char = resultsSLS.Where(x => slsCharLoads.Contains(PartitionTokenDirectorySerializer.UpdateDirectory(x)));
            if (SLS_char.Count() != 0)
            {
                var groupedResult = SLS_char.GroupBy(x => ReferenceOptionsDirectorySerializer.UpdateDirectory(x))
                    .Select(group => GALVENO.Extension.MaxByOrDefault<NLAResultTableData, double>(group, GetMax));
                SimpleTable table = this.CreateNlaSlsTable(builder, groupedResult);
                DeploymentStackDirectorySerializer.UpdateDirectory(builder, SectionLevel, FunctionManagerDirectorySerializer.UpdateDirectory());
                PathSetDirectorySerializer.UpdateDirectory(builder, table);
                ProcessInfoDirectorySerializer.UpdateDirectory(tables, table);
            }

            #endregion

            #region SLS Frequent

            // Same pattern, for SlsFrequent load cases.
            IEnumerable<int> slsFreqLoads = BuilderQueueXmlFileInvoker.UpdateDirectory(MemoryEventArgsDirectorySerializer.UpdateDirectory(model))
                .OfType<IStructureLoadCase>()
                .Where(x => CommandFactoryXmlFileInvoker.UpdateDirectory(x) == LoadCaseCheckType.SlsFrequent)
                .Select(x => ResourceLoader.UpdateDirectory(x));

            var SLS_fre = resultsTables.Where(x => slsFreqLoads.Contains(PartitionTokenDirectorySerializer.UpdateDirectory(x)));
            if (SLS_fre.Count() != 0)
            {
                var groupedResult = SLS_fre.GroupBy(x => ReferenceOptionsDirectorySerializer.UpdateDirectory(x))
                    .Select(group => GALVENO.Extension.MaxByOrDefault<NLAResultTableData, double>(group, GetMax));
                SimpleTable table = this.CreateNlaTable(builder, groupedResult);
                DeploymentStackDirectorySerializer.UpdateDirectory(builder, ChapterLevel, ToolboxInfoDirectorySerializer.UpdateDirectory());
                DeploymentStackDirectorySerializer.UpdateDirectory(builder, SectionLevel, RegistrySerializerDirectorySerializer.UpdateDirectory());
                PathSetDirectorySerializer.UpdateDirectory(builder, table);
                ProcessInfoDirectorySerializer.UpdateDirectory(tables, table);
            }

            var SLS_fre_ULS = resultsSLS.Where(x => slsFreqLoads.Contains(PartitionTokenDirectorySerializer.UpdateDirectory(x)));
            if (SLS_fre_ULS.Count() != 0)
            {
                var groupedResult = SLS_fre_ULS.GroupBy(x => ReferenceOptionsDirectorySerializer.UpdateDirectory(x))
                    .Select(group => GALVENO.Extension.MaxByOrDefault<NLAResultTableData, double>(group, GetMax));
                SimpleTable table = this.CreateNlaSlsTable(builder, groupedResult);
                DeploymentStackDirectorySerializer.UpdateDirectory(builder, SectionLevel, FunctionManagerDirectorySerializer.UpdateDirectory());
                PathSetDirectorySerializer.UpdateDirectory(builder, table);
                ProcessInfoDirectorySerializer.UpdateDirectory(tables, table);
            }

            #endregion

            #region SLS Quasi-permanent

            // Quasi-permanent cases use only the first result set, so this block writes at most
            // one table.
            IEnumerable<int> slsQPLoads = BuilderQueueXmlFileInvoker.UpdateDirectory(MemoryEventArgsDirectorySerializer.UpdateDirectory(model))
                .OfType<IStructureLoadCase>()
                .Where(x => CommandFactoryXmlFileInvoker.UpdateDirectory(x) == LoadCaseCheckType.SlsQuasiPermanent)
                .Select(x => ResourceLoader.UpdateDirectory(x));

            var SLS_qp = resultsTables.Where(x => slsQPLoads.Contains(PartitionTokenDirectorySerializer.UpdateDirectory(x)));
            if (SLS_qp.Count() != 0)
            {
                var groupedResult = SLS_qp.GroupBy(x => ReferenceOptionsDirectorySerializer.UpdateDirectory(x))
                    .Select(group => GALVENO.Extension.MaxByOrDefault<NLAResultTableData, double>(group, GetMax));
                SimpleTable table = this.CreateNlaTable(builder, groupedResult);
                DeploymentStackDirectorySerializer.UpdateDirectory(builder, ChapterLevel, QueueManagerDirectorySerializer.UpdateDirectory());
                DeploymentStackDirectorySerializer.UpdateDirectory(builder, SectionLevel, RegistrySerializerDirectorySerializer.UpdateDirectory());
                PathSetDirectorySerializer.UpdateDirectory(builder, table);
                ProcessInfoDirectorySerializer.UpdateDirectory(tables, table);
            }

            #endregion
        }

        /// <summary>
        /// Selector for MaxByOrDefault: it reduces a row to a double through
        /// ControlResolverDirectorySerializer and MenuHelper. It is static because it uses no
        /// instance members.
        /// </summary>
        private static double GetMax(NLAResultTableData result)
        {
            return MenuHelper.UpdateDirectory(ControlResolverDirectorySerializer.UpdateDirectory(result));
        }

        /// <summary>
        /// Writes the steel check chapters in four independent blocks, in order: member checks,
        /// MNA, LBA, GMNIA. Each block needs the sub-structure from presentationData and its own
        /// setting other than None. Each hands the token to DomainHelperXmlFileInvoker before
        /// writing, and opens a level-1 chapter header only when its results are present. When no
        /// sub-structure is found, every block is skipped and nothing is written.
        /// </summary>
        private void CreateCheckResults(IPresentationData presentationData, IReportBuilder builder, string outputDirectory, CancellationToken token)
        {
            ISubStructure subStructure = null;
            PcitureLoaderXmlFileInvoker.UpdateDirectory(StreamOptionsXmlFileInvoker.UpdateDirectory(presentationData).GetContainer<ISubStructure>(), PathTypeXmlFileInvoker.UpdateDirectory(presentationData), ref subStructure);

            if (subStructure != null)
            {
                if (DiskEditorDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)) != ReportPresentation.None)
                {
                    DomainHelperXmlFileInvoker.UpdateDirectory(ref token);
                    Dictionary<int, ICheckResult1DKey> checks = TreeNodeStackDirectorySerializer.UpdateDirectory(presentationData);
                    // Null checks, or a 0 from LineAttribute for them, skip the whole member
                    // chapter.
                    if (checks != null && LineAttribute.UpdateDirectory(checks) != 0)
                    {
                        ChapterHeader header = TreeNodeFactoryDirectorySerializer.UpdateDirectory();
                        CommandStackDirectorySerializer.UpdateDirectory(header, QueueTableDirectorySerializer.UpdateDirectory());
                        ControlTypeDirectorySerializer.UpdateDirectory(header, 1);
                        DeviceLoaderDirectorySerializer.UpdateDirectory(builder, header);

                        // The graph needs both the flag from BuilderScopeDirectorySerializer and
                        // at least one entry in the collection; its id is taken from the first
                        // entry.
                        if (BuilderScopeDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)))
                        {
                            if (OptionsSerializer.UpdateDirectory(ProjectHelper.UpdateDirectory(DriveSettingsDirectorySerializer.UpdateDirectory(presentationData))).Any())
                            {
                                this.CreateCheckGraph(presentationData, outputDirectory, builder, SolverAnalysisType.None, ResourceLoader.UpdateDirectory(OptionsSerializer.UpdateDirectory(ProjectHelper.UpdateDirectory(DriveSettingsDirectorySerializer.UpdateDirectory(presentationData))).First()));
                            }
                        }

                        List<SimpleTable> tables = PackageDesignerDirectorySerializer.UpdateDirectory();
                        // Entries are written in the dictionary's enumeration order, which
                        // Dictionary does not define as sorted.
                        foreach (KeyValuePair<int, ICheckResult1DKey> entry in checks)
                        {
                            // The entry is copied into a local because
                            // DockingPaneProviderXmlFileInvoker takes it by ref, and a foreach
                            // variable cannot be passed by ref.
                            KeyValuePair<int, ICheckResult1DKey> result = entry;
                            // FirstOrDefault takes the first member whose id equals the entry's
                            // key, so any later members with the same id are ignored.
                            IDesignMemberInSubStructure member = StubOptions.UpdateDirectory(NodeService.UpdateDirectory(subStructure))
                                .FirstOrDefault(x => ResourceLoader.UpdateDirectory(x) == DockingPaneProviderXmlFileInvoker.UpdateDirectory(ref result));
                            // An entry with no matching member is skipped without a header.
                            if (member != null)
                            {
                                ChapterHeader memberHeader = TreeNodeFactoryDirectorySerializer.UpdateDirectory();
                                CommandStackDirectorySerializer.UpdateDirectory(memberHeader, PathConverter.UpdateDirectory(ControlStream.UpdateDirectory(member)));
                                // Member headers use level 3, below the level-1 chapter.
                                ControlTypeDirectorySerializer.UpdateDirectory(memberHeader, 3);
                                DeviceLoaderDirectorySerializer.UpdateDirectory(builder, memberHeader);
                                // Writes the entry's check output; tables is shared by all
                                // members, so the summary below sees every member's tables.
                                this.UpdateDirectory(result, presentationData, builder, tables, outputDirectory);
                            }
                        }

                        // The gathered tables are summarised only under Detailed.
                        if (DiskEditorDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)) == ReportPresentation.Detailed)
                        {
                            DockingPaneHelperDirectorySerializer.UpdateDirectory(builder, tables, DatabaseLoaderDirectorySerializer.UpdateDirectory(), false);
                        }
                    }
                }
            }

            // The MNA block is gated by the same setting that GetAnalysisGroups uses for the MNA
            // group.
            if (subStructure != null && DriveProviderDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)) != ReportPresentation.None)
            {
                DomainHelperXmlFileInvoker.UpdateDirectory(ref token);
                // The result is read from presentationData again at each use rather than held in a
                // local.
                if (PluginDictionary.ExitAddin(ActivatorEventArgs.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(presentationData))) != null)
                {
                    Dictionary<int, ConcreteResults> concreteResults = StreamProvider.UpdateDirectory(PluginDictionary.ExitAddin(ActivatorEventArgs.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(presentationData))));

                    ChapterHeader header = TreeNodeFactoryDirectorySerializer.UpdateDirectory();
                    CommandStackDirectorySerializer.UpdateDirectory(header, StreamTableDirectorySerializer.UpdateDirectory());
                    ControlTypeDirectorySerializer.UpdateDirectory(header, 1);
                    DeviceLoaderDirectorySerializer.UpdateDirectory(builder, header);

                    // The note joins two Page texts around the text from
                    // ToolbarFactoryDirectorySerializer; the GMNIA block writes the same note.
                    string note = DialogQueue.UpdateDirectory(Page.UpdateDirectory(52396), TextFileHelper.UpdateDirectory(ToolbarFactoryDirectorySerializer.UpdateDirectory()), Page.UpdateDirectory(52451));
                    DirectoryListDirectorySerializer.UpdateDirectory(builder, note);

                    if (MethodInvokerDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)))
                    {
                        // The graph uses the id that PackageLoaderDirectorySerializer picks with
                        // CheckValueType.Maximum.
                        int resultId = PackageLoaderDirectorySerializer.UpdateDirectory(PluginDictionary.ExitAddin(ActivatorEventArgs.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(presentationData))), CheckValueType.Maximum);
                        this.CreateCheckGraph(presentationData, outputDirectory, builder, SolverAnalysisType.MnaCheck, resultId);
                    }

                    ISteelStructureModel model = ViewAttributeXmlFileInvoker.UpdateDirectory(presentationData) as ISteelStructureModel;
                    // The out tables are discarded with _, so this block writes no explanation
                    // table.
                    this.CreateNonlinearTables(presentationData, model, builder, concreteResults, out _);
                }
            }

            // The LBA block runs through all groups from GetAnalysisGroups but acts only on
            // eigenvalue items.
            if (subStructure != null && ToolbarProviderDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)) != ReportPresentation.None)
            {
                DomainHelperXmlFileInvoker.UpdateDirectory(ref token);
                if (OutlineQueue.UpdateDirectory(ActivatorEventArgs.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(presentationData))) != null)
                {
                    ChapterHeader header = TreeNodeFactoryDirectorySerializer.UpdateDirectory();
                    CommandStackDirectorySerializer.UpdateDirectory(header, XmlFileSerializerDirectorySerializer.UpdateDirectory());
                    ControlTypeDirectorySerializer.UpdateDirectory(header, 1);
                    DeviceLoaderDirectorySerializer.UpdateDirectory(builder, header);

                    // MNA and GMNIA groups may still be yielded here; their items fail the
                    // eigenvalue test below and write no heading.
                    IEnumerable<AnalysisResultsGroup> groups = this.GetAnalysisGroups(presentationData);
                    List<SimpleTable> tables = PackageDesignerDirectorySerializer.UpdateDirectory();
                    // The starting image is replaced by each CreateCheckEigenValuesSection call.
                    ImageBox image = GroupSiteDirectorySerializer.UpdateDirectory();

                    foreach (AnalysisResultsGroup group in groups)
                    {
                        DomainHelperXmlFileInvoker.UpdateDirectory(ref token);
                        bool isFirst = true;
                        foreach (object item in group.Items)
                        {
                            IEnumerable<EigenValueData> eigenValues = item as IEnumerable<EigenValueData>;
                            if (eigenValues != null)
                            {
                                // tables and image are replaced by this call's out values.
                                this.CreateCheckEigenValuesSection(presentationData, outputDirectory, builder, group, eigenValues, out string title, out SimpleTable table, out tables, out image);
                                if (isFirst)
                                {
                                    DeploymentStackDirectorySerializer.UpdateDirectory(builder, ChapterLevel, group.Name);
                                    isFirst = false;
                                }

                                DeploymentStackDirectorySerializer.UpdateDirectory(builder, SectionLevel, title);
                                // Placement depends on the flag from
                                // ToolbarSetDirectorySerializer, the same flag the section method
                                // checks before requesting a picture.
                                if (ToolbarSetDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)))
                                {
                                    NodeScopeDirectorySerializer.UpdateDirectory(builder, image);
                                }

                                PathSetDirectorySerializer.UpdateDirectory(builder, table);
                                DatabaseProviderDirectorySerializer.UpdateDirectory(builder);
                                ProcessInfoDirectorySerializer.UpdateDirectory(tables, table);
                            }
                        }
                    }

                    if (SelectionSetDirectorySerializer.UpdateDirectory(tables) > 0)
                    {
                        // The explanation table is built only after at least one table gives a
                        // non-null value from ImageDirectorySerializer.
                        if (tables.Where(x => ImageDirectorySerializer.UpdateDirectory(x) != null).Any())
                        {
                            ExplanationTable report = StoreProviderDirectorySerializer.UpdateDirectory(tables);
                            if (ImageDirectorySerializer.UpdateDirectory(report).Any())
                            {
                                DeploymentStackDirectorySerializer.UpdateDirectory(builder, SectionLevel, base.UpdateDirectory(Page.UpdateDirectory(39306), IconQueueDirectorySerializer.UpdateDirectory()));
                                PathSetDirectorySerializer.UpdateDirectory(builder, report);
                            }
                        }
                    }
                }
            }

            // The GMNIA block is gated by the same setting that GetAnalysisGroups uses for the
            // GMNIA group.
            if (subStructure != null)
            {
                if (FileStackDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)) != ReportPresentation.None)
                {
                    DomainHelperXmlFileInvoker.UpdateDirectory(ref token);
                    if (DirectoryOptions.ExitAddin(ActivatorEventArgs.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(presentationData))) != null)
                    {
                        ChapterHeader header = TreeNodeFactoryDirectorySerializer.UpdateDirectory();
                        CommandStackDirectorySerializer.UpdateDirectory(header, ControlInvokerDirectorySerializer.UpdateDirectory());
                        ControlTypeDirectorySerializer.UpdateDirectory(header, 1);
                        DeviceLoaderDirectorySerializer.UpdateDirectory(builder, header);

                        string note = DialogQueue.UpdateDirectory(Page.UpdateDirectory(52396), TextFileHelper.UpdateDirectory(ToolbarFactoryDirectorySerializer.UpdateDirectory()), Page.UpdateDirectory(52451));
                        DirectoryListDirectorySerializer.UpdateDirectory(builder, note);

                        if (OutlineSerializerDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(presentationData)))
                        {
                            // The graph id is chosen with CheckValueType.Maximum from the GMNIA
                            // results.
                            int resultId = PackageLoaderDirectorySerializer.UpdateDirectory(DirectoryOptions.ExitAddin(ActivatorEventArgs.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(presentationData))), CheckValueType.Maximum);
                            this.CreateCheckGraph(presentationData, outputDirectory, builder, SolverAnalysisType.GmniaCheck, resultId);
                        }

                        // If the first group yielded has no items, the nonlinear tables are not
                        // written and tables stays empty.
                        IEnumerable<AnalysisResultsGroup> groups = this.GetAnalysisGroups(presentationData);
                        List<SimpleTable> tables = PackageDesignerDirectorySerializer.UpdateDirectory();

                        foreach (AnalysisResultsGroup group in groups)
                        {
                            DomainHelperXmlFileInvoker.UpdateDirectory(ref token);
                            // The nonlinear tables are built once, from the first item of the
                            // first group, as they depend on neither.
                            foreach (object item in group.Items)
                            {
                                Dictionary<int, ConcreteResults> concreteResults = StreamProvider.UpdateDirectory(DirectoryOptions.ExitAddin(ActivatorEventArgs.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(presentationData))));
                                ISteelStructureModel model = ViewAttributeXmlFileInvoker.UpdateDirectory(presentationData) as ISteelStructureModel;
                                this.CreateNonlinearTables(presentationData, model, builder, concreteResults, out tables);
                                break;
                            }
                            break;
                        }

                        // Same explanation-table logic as the LBA block, applied here to the
                        // nonlinear tables.
                        if (SelectionSetDirectorySerializer.UpdateDirectory(tables) > 0)
                        {
                            if (tables.Where(x => ImageDirectorySerializer.UpdateDirectory(x) != null).Any())
                            {
                                ExplanationTable report = StoreProviderDirectorySerializer.UpdateDirectory(tables);
                                if (ImageDirectorySerializer.UpdateDirectory(report).Any())
                                {
                                    DeploymentStackDirectorySerializer.UpdateDirectory(builder, SectionLevel, base.UpdateDirectory(Page.UpdateDirectory(39306), IconQueueDirectorySerializer.UpdateDirectory()));
                                    PathSetDirectorySerializer.UpdateDirectory(builder, report);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up a design member by id through the container and returns NaN when none is found.
        /// Callers must test the result with double.IsNaN, because NaN never compares equal to
        /// itself.
        /// </summary>
        private double GetMemberValue(IPresentationData presentationData, int memberId)
        {
            IDesignMember member = null;
            SymbolQueueXmlFileInvoker.UpdateDirectory(StreamOptionsXmlFileInvoker.UpdateDirectory(presentationData).GetContainer<IDesignMember>(), memberId, ref member);

            if (member != null)
            {
                return ResourceCollectionXmlFileInvoker.UpdateDirectory(DiskInfo.UpdateDirectory(member));
            }

            return double.NaN;
        }

        /// <summary>
        /// Builds the nine nonlinear table columns in order: two text columns, a GLConverter
        /// column, stress, a check value, strain, another check value, and a centred status column
        /// formatted by FormatStatus. Rows are bound to these columns through
        /// OutlineHelperDirectorySerializer, and the caller adds the table to builder.
        /// </summary>
        private SimpleTable CreateNlaTable(IReportBuilder builder, IEnumerable<object> rows)
        {
            GLConverter glUnit = DatabaseService.UpdateDirectory();
            CheckValueConverter checkUnit = DockingPaneQueue.UpdateDirectory();
            StressConverter stressUnit = ConnectionDesignerDirectorySerializer.UpdateDirectory();
            StrainConverter strainUnit = ContextDirectorySerializer.UpdateDirectory();

            List<TableColumnDefinition> columns = ViewDirectorySerializer.UpdateDirectory();
            BookmarkTreeDirectorySerializer.UpdateDirectory(columns, LineConverterDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52044), FileFactoryDirectorySerializer.UpdateDirectory(DialogSettingsDirectorySerializer.UpdateDirectory(), ""), null, null));
            BookmarkTreeDirectorySerializer.UpdateDirectory(columns, LineConverterDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52660), FileFactoryDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(49172), ""), null, null));
            BookmarkTreeDirectorySerializer.UpdateDirectory(columns, LineConverterDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52681), FileFactoryDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52700), ""), glUnit, null));
            BookmarkTreeDirectorySerializer.UpdateDirectory(columns, LineConverterDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(43794), FileFactoryDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52721), Page.UpdateDirectory(52724)), stressUnit, null));
            // The header joins two FileFactory texts through ControlSerializer and uses the
            // CheckValueConverter, as the second check column below also does.
            BookmarkTreeDirectorySerializer.UpdateDirectory(columns, LineConverterDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(38095), ControlSerializer.UpdateDirectory(FileFactoryDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52721), Page.UpdateDirectory(52724)), FileFactoryDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52727), Page.UpdateDirectory(52732))), checkUnit, null));
            BookmarkTreeDirectorySerializer.UpdateDirectory(columns, LineConverterDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(43781), FileFactoryDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52743), Page.UpdateDirectory(52724)), strainUnit, null));
            BookmarkTreeDirectorySerializer.UpdateDirectory(columns, LineConverterDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(38072), ControlSerializer.UpdateDirectory(FileFactoryDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52743), Page.UpdateDirectory(52724)), FileFactoryDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52746), Page.UpdateDirectory(52732))), checkUnit, null));

            // The status column passes each value through FormatStatus, so the rows must supply
            // booleans here.
            TableColumnDefinition statusColumn = LineConverterDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52287), BuilderContextDirectorySerializer.UpdateDirectory(), null, EmulatorEditorDirectorySerializer.UpdateDirectory());
            ToolboxHelperDirectorySerializer.UpdateDirectory(statusColumn, HorizontalAlignment.Center);
            PcitureProviderDirectorySerializer.UpdateDirectory(statusColumn, new Func<object, object>(this.FormatStatus));
            BookmarkTreeDirectorySerializer.UpdateDirectory(columns, statusColumn);

            return OutlineHelperDirectorySerializer.UpdateDirectory(rows, columns);
        }

        /// <summary>
        /// Same columns as CreateNlaTable, except that the stress, strain and check headers use
        /// Page texts 52751 and 52754 where CreateNlaTable uses 52724 and 52732.
        /// </summary>
        private SimpleTable CreateNlaSlsTable(IReportBuilder builder, IEnumerable<object> rows)
        {
            GLConverter glUnit = DatabaseService.UpdateDirectory();
            CheckValueConverter checkUnit = DockingPaneQueue.UpdateDirectory();
            StressConverter stressUnit = ConnectionDesignerDirectorySerializer.UpdateDirectory();
            StrainConverter strainUnit = ContextDirectorySerializer.UpdateDirectory();

            List<TableColumnDefinition> columns = ViewDirectorySerializer.UpdateDirectory();
            BookmarkTreeDirectorySerializer.UpdateDirectory(columns, LineConverterDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52044), FileFactoryDirectorySerializer.UpdateDirectory(DialogSettingsDirectorySerializer.UpdateDirectory(), ""), null, null));
            BookmarkTreeDirectorySerializer.UpdateDirectory(columns, LineConverterDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52660), FileFactoryDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(49172), ""), null, null));
            BookmarkTreeDirectorySerializer.UpdateDirectory(columns, LineConverterDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52681), FileFactoryDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52700), ""), glUnit, null));
            BookmarkTreeDirectorySerializer.UpdateDirectory(columns, LineConverterDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(43794), FileFactoryDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52721), Page.UpdateDirectory(52751)), stressUnit, null));
            BookmarkTreeDirectorySerializer.UpdateDirectory(columns, LineConverterDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(38095), ControlSerializer.UpdateDirectory(FileFactoryDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52721), Page.UpdateDirectory(52751)), FileFactoryDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52727), Page.UpdateDirectory(52754))), checkUnit, null));
            BookmarkTreeDirectorySerializer.UpdateDirectory(columns, LineConverterDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(43781), FileFactoryDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52743), Page.UpdateDirectory(52751)), strainUnit, null));
            BookmarkTreeDirectorySerializer.UpdateDirectory(columns, LineConverterDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(38072), ControlSerializer.UpdateDirectory(FileFactoryDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52743), Page.UpdateDirectory(52751)), FileFactoryDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52746), Page.UpdateDirectory(52754))), checkUnit, null));

            TableColumnDefinition statusColumn = LineConverterDirectorySerializer.UpdateDirectory(Page.UpdateDirectory(52287), BuilderContextDirectorySerializer.UpdateDirectory(), null, EmulatorEditorDirectorySerializer.UpdateDirectory());
            ToolboxHelperDirectorySerializer.UpdateDirectory(statusColumn, HorizontalAlignment.Center);
            PcitureProviderDirectorySerializer.UpdateDirectory(statusColumn, new Func<object, object>(this.FormatStatus));
            BookmarkTreeDirectorySerializer.UpdateDirectory(columns, statusColumn);

            return OutlineHelperDirectorySerializer.UpdateDirectory(rows, columns);
        }

        /// <summary>
        /// Returns value times factor. When BitmapProvider.UpdateDirectory(factor, 1e-09) holds,
        /// value is first set to 0, so the result is 0. With value 5, factor 2 and the test false,
        /// the result is 10.
        /// </summary>
        internal static double GetScaledValue(double value, double factor)
        {
            if (BitmapProvider.UpdateDirectory(factor, 1e-09))
            {
                value = 0d;
            }

            return value * factor;
        }

        /// <summary>
        /// Row shape for the imperfection table: the Load and Name texts plus the values. The
        /// number of values in the first row sizes the columns in CreateImperfectionsSection.
        /// </summary>
        private class EigenTableRow
        {
            public string Load { get; internal set; }

            public string Name { get; internal set; }

            /// <summary>
            /// Holds strings already formatted by GetImperfectionRows, typed as object.
            /// </summary>
            public IList<object> Values { get; internal set; }
        }

        /// <summary>
        /// One report chapter: its name, the analysis type that CreatePlatesSection uses to pick
        /// settings, and mixed Items that the callers dispatch by runtime type.
        /// </summary>
        private class AnalysisResultsGroup
        {
            public IEnumerable<object> Items { get; set; }

            public string Name { get; set; }

            public SolverAnalysisType AnalysisType { get; set; }
        }
    }
}
