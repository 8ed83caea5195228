/*
 * Appends the detailed result tables for one check point to an HTML protocol chapter. Each static
 * method builds its tables through presenter objects, passes them the chapter's resource
 * dictionary, and adds every table that comes back non-null with sorting off and transposition on.
 * DetailedComponentResults adds concrete, reinforcement and tendon tables in that order.
 * DetailedComponentResultsNoLimits first adds one strain-plane table per polygon component of each
 * phase, then the same three tables in their no-limit form, each with an optional title suffix.
 * SlabReinforcemenLayers adds a single reinforcement-layer table, or nothing.
 */
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;

using PrideZa.Translation;


namespace GALVENO.UI.Services.Concrete.ServicePoint.Results
{
    /// <summary>
    /// Holds only static helpers; the constructor does nothing and the class keeps no instance
    /// state, so callers never need an instance.
    /// </summary>
    public class HtmlDocumentBlocks
    {
        public HtmlDocumentBlocks()
        {
        }

        /// <summary>
        /// Adds up to three tables, always in the order concrete fibres, reinforcement bars,
        /// tendons. A presenter that returns null only omits its own table, and the later tables
        /// still follow. Titles are taken from the translation resources as they are, with no
        /// suffix.
        /// </summary>
        public static void DetailedComponentResults(
            HtmlProtocolChapter protocolChapter,
            IExtremeResultsOnCSS extremeResultsOnCSS,
            GALVENO.Concrete.SingleCheckProject.Protocol.DetailedResultInPoint detailConcrete,
            GALVENO.Concrete.SingleCheckProject.Protocol.DetailedResultInPoint detailReinf,
            GALVENO.Concrete.SingleCheckProject.Protocol.DetailedResultInPoint detailTendon)
        {
            SimpleTable simpleTable = new GALVENO.ConcServicePresentation.Presenters.HtmlTablePresentationOfAllConcreteFibres(detailConcrete, extremeResultsOnCSS, protocolChapter.Resources).Table();
            if (simpleTable is not null)
            {
                string title = Resources.DictionaryConcreteResultsString_TableNameDetailedCheckOfConcrete;
                // Every table in this class is added with sorttable false and needTransposition
                // true, so new tables should pass the same flags to match the others.
                protocolChapter.AddTable(simpleTable,
                    title, sorttable: false, needTransposition: true);
            }

            SimpleTable simpleTable2 = new GALVENO.ConcServicePresentation.Presenters.HtmlTablePresentationOfAllReinforcementBars(detailReinf, extremeResultsOnCSS, protocolChapter.Resources).Table();
            if (simpleTable2 is not null)
            {
                string text = Resources.DictionaryConcreteResultsString_TableNameDetailedCheckOfReinforcement;
                protocolChapter.AddTable(simpleTable2,
                    text, sorttable: false, needTransposition: true);
            }

            SimpleTable simpleTable3 = new GALVENO.ConcServicePresentation.Presenters.HtmlTablePresentationOfAllTendonsResult(detailTendon, extremeResultsOnCSS, protocolChapter.Resources).Table();
            if (simpleTable3 is not null)
            {
                string tendonTableName = Resources.DictionaryConcreteResultsString_TableNameDetailedCheckOfTendons;
                protocolChapter.AddTable(simpleTable3,
                    tendonTableName, sorttable: false, needTransposition: true);
            }
        }

        /// <summary>
        /// Adds the same three component tables as DetailedComponentResults, but builds them with
        /// the no-limit presenters and puts strain-plane tables before them. Only the tendon
        /// presenter also receives planeDeformation. When addString is not empty, each title gets
        /// "-" plus addString, so a title T with addString "B" becomes "T-B".
        /// </summary>
        public static void DetailedComponentResultsNoLimits(
             HtmlProtocolChapter protocolChapter,
             CI.Common.PlaneDeformation planeDeformation,
            IExtremeResultsOnCSS extremeResultsOnCSS,
            GALVENO.Concrete.SingleCheckProject.Protocol.DetailedResultInPoint detailConcrete,
            GALVENO.Concrete.SingleCheckProject.Protocol.DetailedResultInPoint detailReinf,
            GALVENO.Concrete.SingleCheckProject.Protocol.DetailedResultInPoint detailTendon,
            bool addExplanations,
            string addString)
        {
            // With no phase list, the whole strain-plane section is skipped and only the component
            // tables below are added.
            if (extremeResultsOnCSS.ListOfPhases is not null)
            {
                foreach (var phase in extremeResultsOnCSS.ListOfPhases)
                {
                    // Each phase can add several strain-plane tables, one per polygon component in
                    // its result. Two phases with two polygon components each give four tables,
                    // all with the same title.
                    var combinationResult = extremeResultsOnCSS.GetResultAccordingToPhase(phase);

                    foreach (var item in combinationResult.SelectComponent<GALVENO.Concrete.Results.IResultPolygonComponent>())
                    {
                        var polygonInitialCondition = item.InitialPlane;
                        // The table pairs the component's own initial plane with the single
                        // planeDeformation from the caller, which is the same for every phase and
                        // component.
                        SimpleTable simpleTable0 = new HtmlTablePlainDeformation(polygonInitialCondition, planeDeformation, protocolChapter.Resources).Table();
                        if (simpleTable0 is not null)
                        {
                            var title0 = Resources.DictionaryConcreteResultsString_TableNamePlainOfStrainResponse;
                            // A null addString is not equal to string.Empty, so it also passes
                            // this test and the title then ends with a bare "-".
                            if (addString != string.Empty)
                            {
                                title0 += "-" + addString;
                            }

                            protocolChapter.AddTable(simpleTable0, title0, sorttable: false, needTransposition: true);
                        }
                    }
                }
            }

            SimpleTable simpleTable = new GALVENO.ConcServicePresentation.Presenters.HtmlTablePresentationOfAllConcreteFibresNoLimits(detailConcrete, extremeResultsOnCSS, protocolChapter.Resources).Table();
            if (simpleTable is not null)
            {
                string title = Resources.DictionaryConcreteResultsString_TableNameDetailedCheckOfConcrete;
                if (addString != string.Empty)
                {
                    title += "-" + addString;
                }

                protocolChapter.AddTable(simpleTable,
                    title, sorttable: false, needTransposition: true);
            }

            SimpleTable simpleTable2 = new GALVENO.ConcServicePresentation.Presenters.HtmlTablePresentationOfAllReinforcementBarsNoLimits(detailReinf, extremeResultsOnCSS, protocolChapter.Resources).Table();
            if (simpleTable2 is not null)
            {
                string text = Resources.DictionaryConcreteResultsString_TableNameDetailedCheckOfReinforcement;
                if (addString != string.Empty)
                {
                    text += "-" + addString;
                }

                protocolChapter.AddTable(simpleTable2,
                    text, sorttable: false, needTransposition: true);
            }

            SimpleTable simpleTable3 = new GALVENO.ConcServicePresentation.Presenters.HtmlTablePresentationOfAllTendonsResultNoLimits(detailTendon, extremeResultsOnCSS, planeDeformation, protocolChapter.Resources).Table();
            if (simpleTable3 is not null)
            {
                string tendonTableName = Resources.DictionaryConcreteResultsString_TableNameDetailedCheckOfTendons;
                if (addString != string.Empty)
                {
                    tendonTableName += "-" + addString;
                }

                protocolChapter.AddTable(simpleTable3,
                    tendonTableName, sorttable: false, needTransposition: true);
            }
        }

        /// <summary>
        /// Adds one untitled reinforcement-layer table, built from all component results of
        /// extremeResultsOnCSS together with reinfSection. Nothing is added when
        /// extremeResultsOnCSS is null, when the layer data is null or empty, or when the presenter
        /// returns null.
        /// </summary>
        public static void SlabReinforcemenLayers(
            HtmlProtocolChapter protocolChapter,
            IExtremeResultsOnCSS extremeResultsOnCSS,
           GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection)
        {
            if (extremeResultsOnCSS is not null)
            {
                var reinfData = ReinfLayersTableForResult.CreateTable(extremeResultsOnCSS.ComponentResults, reinfSection);

                if (reinfData is not null && reinfData.Count > 0)
                {
                    SimpleTable simpleTable = new GALVENO.ConcServicePresentation.Presenters.HtmlTableReinfLayerForResult(reinfData, protocolChapter.Resources).Table();

                    if (simpleTable is not null)
                    {
                        protocolChapter.AddTable(simpleTable, sorttable: false, needTransposition: true);
                    }
                }
            }
        }
    }
}
