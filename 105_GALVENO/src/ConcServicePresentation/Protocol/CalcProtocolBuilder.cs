/*
 * Builds an HTML calculation report for concrete single-check sections by appending chapter markup
 * to a caller-supplied StringBuilder. GenerateDocument picks a code-specific builder from the
 * project's design code and national annex and stores it in the static codeBuilder field. It then
 * wraps the output in a watermark or report div and lets CreateReport assemble a list of chapters:
 * project data, a brief section list, per-section checks, explanations, members, reinforced
 * sections, materials and concrete setup. The private chapter helpers all call codeBuilder, so
 * GenerateDocument must run before any of them. InputParam carries the project, settings and
 * section selections through every step, and its second constructor prepares a headless run for
 * GenerateIxvolixDocument.
 */
using GALVENO.Concrete.ReinforcedSection.Proxy;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Presenters;
using GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Concrete.ServicePoint.ViewModel;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Services;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Services.Protocol;
using GALVENO.UI.Services.Protocol.Concrete;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using CI.ProjectData;
using GALVENO.UI.Properties;
using PrideZa.Diagnostics;
using GALVENO.UI.Concrete.ServicePoint;
using CI.Common;
using GALVENO.StructModel.Structure;
using CI.DataModel;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.ServiceTypes.CalculationControl;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Setup;
using GALVENO.Services.Concrete.SectionModel;
using Unity;

namespace GALVENO.ConcServicePresentation.Protocol
{
    /// <summary>
    /// Every member that does the work is static, so instances carry no state; the nested
    /// InputParam class is the only data passed between the methods.
    /// </summary>
    public class CalcProtocolBuilder
    {
        /// <summary>
        /// Shared by every static chapter helper and replaced on each GenerateDocument call.
        /// Because it is static, concurrent report generations would overwrite each other's
        /// builder.
        /// </summary>
        private static CalcProtocolBuilderCode codeBuilder;

        #region Constructors

        /// <summary>
        /// Holds no state; the class is used through its static methods.
        /// </summary>
        public CalcProtocolBuilder() 
        {
        }
        #endregion

        /// <summary>
        /// Generate document in briefdocument mode
        /// </summary>
        public static bool GenerateBriefDocument(CalcProtocolBuilder.InputParam inputParameters, StringBuilder stringBuilder, String outputDir)
        {
            // Only view-model sections whose report setting has Print set are passed in. Where is
            // deferred, so the filter runs when the chapter renders its data, not here.
            ChapterSingleCheckSectionBriefProtocol chapter = new ChapterSingleCheckSectionBriefProtocol() { ChapterId = "ExBriefSummary", ChapterLevel = 1, DataContext = inputParameters.SortedSectionViewModelSections.Where(c => c.Section.ReportSetting.Print) };
            // Writes only the brief summary chapter. It does not use codeBuilder, so
            // GenerateDocument need not run first, and the method returns true whatever the data.
            chapter.AddChapterToStringBuilder(stringBuilder);

            return true;
        }

        /// <summary>
        /// Runs a complete report without UI interaction: InputParam's project constructor selects
        /// all sections and sets WithOutUI, so the cursor is not touched.
        /// </summary>
        public static void GenerateIxvolixDocument(GALVENO.Concrete.SingleCheckProject.SingleCheckProject project, IReinforcedSectModelFactory modelFactory, string outputDir )
        {
           
            // The same builder is passed to the start step, the body and the end step, so the
            // three parts end up in one HTML string in that order.
            StringBuilder documentHtmlStringBuilder = new StringBuilder();
            InputParam inputParameters = new InputParam(project, modelFactory);
           
            // Must run before GenerateDocument so that the opening document markup precedes the
            // chapters.
            SingleCheckViewModel.StartGenerateHtmlDocument(documentHtmlStringBuilder, inputParameters);

            // The status is null, so CreateReport does not advance any progress counter. The
            // boolean result is not checked here.
            GenerateDocument(inputParameters, documentHtmlStringBuilder, outputDir, null);

            // Closes the document begun by StartGenerateHtmlDocument and receives the output
            // directory along with the finished builder.
            SingleCheckViewModel.EndGenerateHtmlDocument(documentHtmlStringBuilder, null, outputDir, inputParameters);
            
            
        }

        /// <summary>
        /// Returns false without writing anything when the input has no DocumentSetting or no code
        /// builder could be chosen. It throws NotSupportedException for a design code other than
        /// EN, SIA or GFRP, and otherwise returns true after appending the wrapper div and every
        /// chapter.
        /// </summary>
        public static bool GenerateDocument(CalcProtocolBuilder.InputParam inputParameters, StringBuilder stringBuilder, String outputDir, ICalculationStatus status)
        {
            if (inputParameters.DocumentSetting == null) return false;

            if (inputParameters != null)
            {
                // The design code selects the code-specific builder. EN projects are split further
                // by national annex: Dutch gets the NEN variant and every other annex gets the
                // generic EN builder.
                if(inputParameters.Project.ProjectData.Code is CountryCode.EN)
                {
                    if((inputParameters.Project.ProjectData.CodeDependentData as IProjectDataEc).AnnexCode == NationalAnnexCode.Dutch)
                    {
                        codeBuilder = new CalcProtocolBuilderCodeEN_AnnexNEN(inputParameters, outputDir);
                    }
                    else
                    {
                        codeBuilder = new CalcProtocolBuilderCodeEN(inputParameters, outputDir);
                    }
                }
                else if (inputParameters.Project.ProjectData.Code is CountryCode.SIA)
                {
                    codeBuilder = new CalcProtocolBuilderCodeSIA(inputParameters, outputDir);
                }
                else if (inputParameters.Project.ProjectData.Code is CountryCode.GFRP)
                {
                    codeBuilder = new CalcProtocolBuilderCodeGFRP(inputParameters, outputDir);
                }
                else throw new NotSupportedException();
            }
            // Without a builder the chapter helpers could not produce code-specific content, so
            // generation stops before any markup is written.
            if (codeBuilder == null)
                return false;

            // Stays null in headless runs; it is only read back in the finally block when
            // WithOutUI is false.
            Cursor cur = null;

            // Cursor handling touches WPF input state, so it is skipped for runs without UI, such
            // as the one from GenerateIxvolixDocument.
            if (!inputParameters.WithOutUI)
            {
                cur = Mouse.OverrideCursor;
                // The wait cursor is restored after generation, also when CreateReport throws.
                Mouse.OverrideCursor = Cursors.Wait;
            }

            // The branch order sets priority. If student export is enabled, a plain div with id
            // report is written and no watermark is added, even in a beta environment. Next come
            // the beta watermark, then the student watermark when export was disabled by the
            // student, and finally the trial watermark in every other case.
            if (inputParameters.Project.StudentVersionData != null && inputParameters.Project.StudentVersionData.IsEnabledExport)
            {
                stringBuilder.AppendFormat("<div id=\"{0}\">", "report");
            }
            else if (IdeaDiagnostics.RunningInBetaEnvironment())
            {
                // Each watermark branch also injects a style that turns off text selection in
                // WebKit-based renderers. The watermark text comes from a resource string, with
                // diacritics removed before it goes into the title attribute.
                stringBuilder.Append("<style type='text/css'> html, body {-webkit-user-select: none;}</style>");
                stringBuilder.Append("<div class='watermarked' title=\"     ").Append(CI.Common.StringHelper.RemoveDiacritism(SyneLin.WsBase.Properties.Resources.BetaVersion)).Append(" \" >");
            }
            else if (inputParameters.Project.StudentVersionData != null && inputParameters.Project.StudentVersionData.DisabledExportbyStudent)
            {
                stringBuilder.Append("<style type='text/css'> html, body {-webkit-user-select: none;}</style>");
                stringBuilder.Append("<div class='watermarked' title=\"     ").Append(CI.Common.StringHelper.RemoveDiacritism(SyneLin.WsBase.Properties.Resources.StudentVersion)).Append(" \" >");
            }
            else
            {
                stringBuilder.Append("<style type='text/css'> html, body {-webkit-user-select: none;}</style>");
                stringBuilder.Append("<div class='watermarked' title=\"     ").Append(CI.Common.StringHelper.RemoveDiacritism(SyneLin.WsBase.Properties.Resources.TrialVersion)).Append(" \" >");
            }

            // CreateReport only fills this list. The markup is produced afterwards, in list order,
            // by the loop below.
            IList<GALVENO.UI.Common.HtmlProtocolChapter> chapters = new List<GALVENO.UI.Common.HtmlProtocolChapter>();


            try
            {
                CreateReport(inputParameters, chapters, outputDir, status);

                foreach (GALVENO.UI.Common.HtmlProtocolChapter chapter in chapters)
                {
                    chapter.AddChapterToStringBuilder(stringBuilder);
                }


                // Closes whichever div the branch above opened. If CreateReport throws, the div
                // stays open in the builder.
                stringBuilder.Append("</div>");
            }
            finally
            {
                if (!inputParameters.WithOutUI)
                {
                    Mouse.OverrideCursor = cur;
                }
            }

            return true;
        }

        /// <summary>
        /// Brief documents for all sections, and summary documents limited to a selection, never
        /// get a table of contents. In every other state the document setting decides. For example,
        /// SummaryDocument with All_Section true returns DocumentSetting.TableOfContents.
        /// </summary>
        public static bool AddTableOfContents(CalcProtocolBuilder.InputParam inputParameters)
        {
            if (inputParameters.ControlerState == ConcServicePresentStateEnum.BriefDocumentAll || (inputParameters.ControlerState == ConcServicePresentStateEnum.SummaryDocument && inputParameters.All_Section == false))
            {
                return false;
            }
            return inputParameters.DocumentSetting.TableOfContents;
           
            
        }

        /// <summary>
        /// Writes a table with id content and class toc, made of a header row and a single empty
        /// cell.
        /// </summary>
        public static void CreateEmptyTableOfContent(StringBuilder stringBuilder)
        {
            stringBuilder.AppendFormat("<table id=\"{0}\" class=\"toc\">", "content");
            stringBuilder.Append("<tbody>");
            stringBuilder.Append(GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteHeader3(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ContentTable));
            stringBuilder.Append("<tr>");
            stringBuilder.Append("<td class=\"toc\">");
            stringBuilder.Append("</td>");
            stringBuilder.Append("</tr>");
            stringBuilder.Append("</tbody>");
            stringBuilder.Append("</table>");
        }

        /// <summary>
        /// Writes a header table with project name, number and author, each HTML-encoded, and a
        /// logo cell spanning those three rows. The logo is a relative reference to
        /// CustomerLogo.png, so the image must sit beside the rendered HTML. The method ends by
        /// opening a container div that FinishHeaderFooter must close.
        /// </summary>
        public static void CreateHeaderFooter(StringBuilder stringBuilder, IProjectData projectData)
        {
            stringBuilder.AppendFormat("<table class=\"mainTable\">");
            stringBuilder.AppendFormat("<thead class=\"mainTable\">");
            stringBuilder.AppendFormat("<tr class=\"mainTable\">");

            stringBuilder.AppendFormat("<th class=\"mainTable\">");

            stringBuilder.AppendFormat("<table class=\"nogrid\">");
            stringBuilder.AppendFormat("<tbody>");
            stringBuilder.AppendFormat("<tr class=\"mainTable\">");

            stringBuilder.AppendFormat("<td class=\"mainTable\" style=\"width: 100px; text-align: right;\"> {0}: </td>", GALVENO.UI.Services.Properties.Resources.Project);
            stringBuilder.AppendFormat("<td class=\"mainTable\" style=\"width: auto; text-align: left;\"> {0} </td>", HttpUtility.HtmlEncode(projectData.ProjectName));
            stringBuilder.AppendFormat("<td class=\"mainTable\" style=\"width: auto; text-align: right; vertical-align: middle\" rowspan=\"3\">");
            stringBuilder.AppendFormat("<img src=\"CustomerLogo.png\" alt=\"Logo\" style=\"margin:3px\" />");
            stringBuilder.AppendFormat("</td>");
            stringBuilder.AppendFormat("</tr>");

            stringBuilder.AppendFormat("<tr class=\"mainTable\">");
            stringBuilder.AppendFormat("<td class=\"mainTable\" style=\"text-align: right;\"> {0}: </td>", GALVENO.UI.Services.Properties.Resources.ProjectNumber);
            stringBuilder.AppendFormat("<td class=\"mainTable\" style=\"text-align: left;\"> {0} </td>", HttpUtility.HtmlEncode(projectData.ProjectNo));
            stringBuilder.AppendFormat("</tr>");

            stringBuilder.AppendFormat("<tr class=\"mainTable\">");
            stringBuilder.AppendFormat("<td class=\"mainTable\" style=\"text-align: right;\"> {0}: </td>", GALVENO.UI.Services.Properties.Resources.Author);
            stringBuilder.AppendFormat("<td class=\"mainTable\" style=\"text-align: left;\"> {0} </td>", HttpUtility.HtmlEncode(projectData.Author));
            stringBuilder.AppendFormat("</tr>");

            stringBuilder.AppendFormat("</tbody>");
            stringBuilder.AppendFormat("</table>");
            stringBuilder.AppendFormat("</th>");

            stringBuilder.AppendFormat("</tr>");
            stringBuilder.AppendFormat("</thead>");

            stringBuilder.AppendFormat("<tbody>");
            stringBuilder.AppendFormat("<tr>");
            // The body holds only one hidden cell, so the table shows nothing beyond its header.
            stringBuilder.AppendFormat("<td style=\"display: none;\"></td>");
            stringBuilder.AppendFormat("</tr>");
            stringBuilder.AppendFormat("</tbody>");
            stringBuilder.AppendFormat("</table>");

            stringBuilder.AppendFormat("<div id=\"container\">");
        }

        /// <summary>
        /// Closes the container div opened at the end of CreateHeaderFooter; the two calls must be
        /// paired.
        /// </summary>
        public static void FinishHeaderFooter(StringBuilder stringBuilder)
        {
            stringBuilder.AppendFormat("</div>");
        }


        /// <summary>
        /// Appends top-level chapters in a fixed order. addPageBreak records whether anything has
        /// been added yet, and each chapter gets a page break only if something came before it. It
        /// returns after the optional project data chapter when no section view model is marked for
        /// printing.
        /// </summary>
        private static void CreateReport(CalcProtocolBuilder.InputParam inputParameters, IList<GALVENO.UI.Common.HtmlProtocolChapter> reportChapters, string outputDir, GALVENO.ServiceTypes.CalculationControl.ICalculationStatus status)
        {
            bool addPageBreak = false;
            if (inputParameters.DocumentSetting.ProjectDataEx)
            {
                // Project data is included for detailed document states, or whenever the report
                // covers all sections.
                if (CalcProtocolBuilderStatic.DetailedDoc(inputParameters.ControlerState) || (inputParameters.All_Section == true))
                {
                    GALVENO.UI.Common.HtmlProtocolChapter projectDataChapter = GetProjectDataChapter(inputParameters);
                    // addPageBreak is still false here, so the project data chapter, when present,
                    // always starts the report without a break.
                    projectDataChapter.AddPageBreak = addPageBreak;
                    reportChapters.Add(projectDataChapter);
                    addPageBreak = true;
                }
            }

            // With no printable section, only the project data chapter can be in the list.
            if (!inputParameters.SectionsViewModel.Any(c => c.Section.ReportSetting.Print == true))
                return;

            if (inputParameters.DocumentSetting.SectionListEx && inputParameters.All_Section == true)
            {
                // The brief summary chapter does not have AddPageBreak set, but it sets the flag
                // so that the next chapter breaks.
                ChapterSingleCheckSectionBriefProtocol chapter = new ChapterSingleCheckSectionBriefProtocol() { ChapterId = "ExBriefSummary", ChapterLevel = 1 };
                chapter.DataContext = inputParameters.SortedSectionViewModelSections.Where(c => c.Section.ReportSetting.Print == true);
                reportChapters.Add(chapter);
                addPageBreak = true;
            }

            string sectionalChecksChapterId = "ExSectionalChecks";
            // The container takes the pending page break. The flag is then reset, so the first
            // section inside it does not break again and every later section does.
            GALVENO.UI.Common.HtmlProtocolChapter sectionalChecksChapter = new GALVENO.UI.Common.HtmlProtocolChapter() { ChapterId = sectionalChecksChapterId, ChapterLevel = 1, AddPageBreak = addPageBreak};
            addPageBreak = false;
            sectionalChecksChapter.AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.SectionChecks, 1);
            foreach (GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section in inputParameters.SortedSectionSelection)
            {
                // A section is included when it has no document settings, is marked for printing,
                // or the report does not cover all sections. For example, with All_Section true, a
                // section whose settings exist and whose Print is false is skipped.
                if (section.ReportSetting.SectionDocumentSettings == null || section.ReportSetting.Print == true || inputParameters.All_Section == false)
                {
                    // If SectionDocumentSettings is null, the condition above still lets the
                    // section through, and the current-result flag is then false.
                    GALVENO.UI.Common.HtmlProtocolChapter sectionChapter = codeBuilder.GetOneSectionChapter(section, 2, section.ReportSetting.SectionDocumentSettings?.TypePresentCurrentResult == TypePresentResult.CurrentResult, inputParameters.WithOutUI);
                    if (sectionChapter != null)
                    {
                        sectionChapter.AddPageBreak = addPageBreak;
                        sectionalChecksChapter.AddProtocolChapter(sectionChapter);
                    }
                    // Set even when the code builder returned no chapter, so a skipped chapter
                    // does not stop the next section from breaking.
                    addPageBreak = true;
                    // Progress is counted for every included section, whether or not a chapter was
                    // produced for it.
                    if (status != null)
                        status.IncreaseFinishCounter(section);
                }
            }

            reportChapters.Add(sectionalChecksChapter);

            // Some code builders put result explanations in their own top-level chapter, built
            // from the finished sectional checks chapter.
            if (codeBuilder.AddExplTablesSeparately())
            {
                GALVENO.UI.Common.HtmlProtocolChapter explChapter = codeBuilder.AddResultExplanations(sectionalChecksChapter, 1);
                if (explChapter != null)
                {
                    explChapter.AddPageBreak = addPageBreak;
                    addPageBreak = true;
                    reportChapters.Add(explChapter);
                }
            }

            // Member, reinforced section, material and concrete setup chapters appear only in
            // detailed document states, each behind its own document setting flag.
            if (CalcProtocolBuilderStatic.DetailedDoc(inputParameters.ControlerState))
            {

                if (inputParameters.DocumentSetting.MemberListEx)
                {
                    GALVENO.UI.Common.HtmlProtocolChapter memberChapter = GetMemberDataChapter(inputParameters, 1);
                    if (memberChapter != null)
                    {
                        memberChapter.AddPageBreak = addPageBreak;
                        addPageBreak = true;
                        reportChapters.Add(memberChapter);
                    }
                }

                if (inputParameters.DocumentSetting.ReinfSectionListEx)
                {
                    GALVENO.UI.Common.HtmlProtocolChapter reinfSectChapter = GetReinfSectionsChapter(inputParameters, 1, outputDir);
                    if (reinfSectChapter != null)
                    {
                        reinfSectChapter.AddPageBreak = addPageBreak;
                        // Reset and then set again below, so after this block the flag is true
                        // whether or not a chapter was added.
                        addPageBreak = false;
                        reportChapters.Add(reinfSectChapter);
                    }
                    addPageBreak = true;
                }

                if (inputParameters.DocumentSetting.MaterialListEx)
                {
                    // Uses SelectedSection rather than the sorted selection, and the control state
                    // decides which sections count.
                    GALVENO.UI.Common.HtmlProtocolChapter materialChapter = CalcProtocolBuilderStatic.GetMaterialChapter(codeBuilder, inputParameters.SelectedSection, inputParameters.ControlerState, 1);
                    if (materialChapter != null)
                    {
                        materialChapter.AddPageBreak = addPageBreak;
                        addPageBreak = false;
                        reportChapters.Add(materialChapter);
                    }
                    addPageBreak = true;
                }

                if (inputParameters.DocumentSetting.ConcreteSetupEC2Ex)
                {
                    GALVENO.UI.Common.HtmlProtocolChapter concreteSetupChapter = codeBuilder.AddConcreteSetupHtmlChapter(1);
                    if (concreteSetupChapter != null)
                    {
                        // AddPageBreak is written only when a break is pending, so the chapter's
                        // own default stays in place otherwise.
                        if (addPageBreak)
                            concreteSetupChapter.AddPageBreak = addPageBreak;

                        concreteSetupChapter.AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ConcreteSetup, 1);
                        reportChapters.Add(concreteSetupChapter);
                        addPageBreak = true;
                    }
                }
            }
        }



        /// <summary>
        /// isReo becomes true only when the project's modeler lists Reinforcement among its
        /// functions; a missing project or modeler leaves it false. The code-specific data chapter
        /// from codeBuilder is nested under the general project data.
        /// </summary>
        private static GALVENO.UI.Common.HtmlProtocolChapter GetProjectDataChapter(CalcProtocolBuilder.InputParam inputParameters)
        {
            bool isReo = false;
            if (inputParameters != null && inputParameters.Project != null && inputParameters.Project.RcsModeler != null)
                isReo = inputParameters.Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.Reinforcement);


            string projectDataId = "ExProjectData";
            HtmlTableProjectData projectDataChapter = new HtmlTableProjectData(isReo) { ChapterId = projectDataId, ChapterLevel = 1 };
            projectDataChapter.AddChapterDestription(GALVENO.UI.Services.Properties.Resources.ProjectData, 1);
            projectDataChapter.DataContext = new ProjectDataViewModel(inputParameters.Project.ProjectDataConcrete, inputParameters.Project.ProjectData, inputParameters.Project.ContainerStorage, inputParameters.Project.RcsModeler, null);

            projectDataChapter.AddProtocolChapter(codeBuilder.GetCodeDataChapter(inputParameters));

            return projectDataChapter;
        }


        /// <summary>
        /// Walks the blocks of the chapter setting and adds a matching table, or a picture path as
        /// text, to the given chapter. Three global text-height settings and the dimension text
        /// height are saved first and written back at the end, so the changes made for picture
        /// generation do not persist.
        /// </summary>
        private static void AddReinforcementHtmlChapters(IReinforcedSection reinfSection, IChapterPresentSetting chapterSetting, CalcProtocolBuilder.InputParam inputParameters, GALVENO.UI.Common.HtmlProtocolChapter reinfSectionChapter, string outputDir)
        {
            double textCssHeight = GALVENO.UI.Presentation2D.Properties.Settings.Default.HeightTextCss;
            double textDimensionHeight = GALVENO.UI.Properties.Settings.Default.HeightTextDimension;
            double textResultHeight = GALVENO.UI.Presentation2D.Properties.Settings.Default.HeightTextResult;

            // Set constant size of text height for pdf generating purposes
            if (GALVENO.UI.Properties.Settings.Default.FixedTextHeightForDimension)
            {
                // With the fixed-height option set, all three global heights and the
                // presentation's dimension height are forced to one constant while pictures are
                // produced.
                GALVENO.UI.Presentation2D.Properties.Settings.Default.HeightTextCss = 0.003;
                GALVENO.UI.Properties.Settings.Default.HeightTextDimension = 0.003;
                GALVENO.UI.Presentation2D.Properties.Settings.Default.HeightTextResult = 0.003;

                inputParameters.PresentationSetup.CssPresenterSetup.DimensionSetup.DimensionTextHeight = 0.003;
            }

            // Blocks are matched by exact runtime type, so a subclass of either block type falls
            // through and adds nothing.
            foreach (Block block in chapterSetting.GetChapterBlocks())
            {
                if (block.GetType() == typeof(CheckResultBlockSetting))
                {
                    // The object setting's string form selects the table. Values other than
                    // CssComponents, ReinforcementMass and TendonLayers add no table.
                    if ((block as CheckResultBlockSetting).ObjectSetting.ToString() == "CssComponents")
                    {
                        HtmlTableCrossSection shapeComponentChapter = new HtmlTableCrossSection();
                        shapeComponentChapter.DataContext = reinfSection;
                        reinfSectionChapter.AddProtocolChapter(shapeComponentChapter);
                    }
                    else if ((block as CheckResultBlockSetting).ObjectSetting.ToString() == "ReinforcementMass")
                    {
                        HtmlTableReinforcement reinforcementChapter = new HtmlTableReinforcement();
                        reinforcementChapter.DataContext = reinfSection;
                        reinfSectionChapter.AddProtocolChapter(reinforcementChapter);
                    }
                    else if ((block as CheckResultBlockSetting).ObjectSetting.ToString() == "TendonLayers")
                    {
                        HtmlTableTendons tendonChapter = new HtmlTableTendons();
                        tendonChapter.DataContext = reinfSection;
                        reinfSectionChapter.AddProtocolChapter(tendonChapter);
                    }
                }
                else if (block.GetType() == typeof(SectionModelPictureBlock))
                {
                    SectionModelPictureBlock pictureBlock = block as SectionModelPictureBlock;
                    string screenshotFilePath = string.Empty;
                    // The reinforcement picture is requested only when there are longitudinal
                    // reinforcement groups and the section is not a two-way slab. The tendon
                    // picture is requested only when tendon or duct layers exist. Any other
                    // picture type is always requested, with an empty model type name.
                    if (pictureBlock.ModelTypePropertyName == "CssReinforcement")
                    {
                        if (reinfSection.LongReinf.Groups.Count > 0 && reinfSection.TwoWaySlabSection() == false)
                        {
                            screenshotFilePath = codeBuilder.GetReinfSectPictName(reinfSection, pictureBlock, outputDir, pictureBlock.ModelTypePropertyName);
                        }
                    }
                    else if (pictureBlock.ModelTypePropertyName == "CssTendon")
                    {
                        if (reinfSection.TendonLayers.Count > 0 || reinfSection.TendonDuctLayers.Count > 0)
                        {
                            screenshotFilePath = codeBuilder.GetReinfSectPictName(reinfSection, pictureBlock, outputDir, pictureBlock.ModelTypePropertyName);
                        }
                    }
                    else
                    {
                        screenshotFilePath = codeBuilder.GetReinfSectPictName(reinfSection, pictureBlock, outputDir, "");
                    }
                    // An empty path means no picture was requested or produced, so nothing is
                    // added.
                    if (!string.IsNullOrEmpty(screenshotFilePath))
                        reinfSectionChapter.AddText(screenshotFilePath);
                }

            }

            GALVENO.UI.Presentation2D.Properties.Settings.Default.HeightTextCss = textCssHeight;
            GALVENO.UI.Properties.Settings.Default.HeightTextDimension = textDimensionHeight;
            GALVENO.UI.Presentation2D.Properties.Settings.Default.HeightTextResult = textResultHeight;
            // The presentation's dimension text height is restored to the saved global dimension
            // height, not to its own earlier value.
            inputParameters.PresentationSetup.CssPresenterSetup.DimensionSetup.DimensionTextHeight = textDimensionHeight;
        }

        // MemberData
        private static UI.Common.HtmlProtocolChapter GetMemberDataChapter(InputParam inputParameters, int level)
        {
            // Collects each distinct member once, in the order its first qualifying section
            // appears. Contains uses the member type's equality.
            IList<ICheckMember> members = new List<ICheckMember>();
            foreach (ISingleCheckSection section in inputParameters.SelectedSection)
            {
                // When the control state does not call for the section print check, every selected
                // section counts. Otherwise only sections without document settings or marked for
                // printing count.
                if (!CalcProtocolBuilderStatic.CheckSectionReportSettingPrint(inputParameters.ControlerState) || section.ReportSetting.SectionDocumentSettings == null || section.ReportSetting.Print == true)
                {
                    if (!members.Contains(section.CheckMember))
                    {
                        members.Add(section.CheckMember);
                    }
                }
            }

            // No member gives null, and CreateReport then adds no member chapter.
            if (members.Count > 0)
            {
                string measureDataChapterId = "ExMemberData";
                GALVENO.UI.Common.HtmlProtocolChapter measureDataChapter = new GALVENO.UI.Common.HtmlProtocolChapter() { ChapterId = measureDataChapterId, ChapterLevel = level };
                measureDataChapter.AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.MembersList, 1);

                foreach (ICheckMember member in members)
                {
                    GALVENO.UI.Common.HtmlProtocolChapter oneMemberDataChapter = GetOneMemberDataChapter(member, level + 1);
                    if (oneMemberDataChapter != null)
                        measureDataChapter.AddProtocolChapter(oneMemberDataChapter);
                }
                return measureDataChapter;
            }
            return null;
        }

        // OneMemberData
        private static UI.Common.HtmlProtocolChapter GetOneMemberDataChapter(ICheckMember member, int level)
        {
            // The member Id makes each member chapter's id distinct, for example ExMemberData7 for
            // Id 7.
            string oneMemberChapterId = string.Format("ExMemberData{0}", member.Id);
            GALVENO.UI.Common.HtmlProtocolChapter memberDataChapter = new GALVENO.UI.Common.HtmlProtocolChapter() { ChapterId = oneMemberChapterId, ChapterLevel = level };

            // Headings never go above level 3: a chapter at level 2 gets a level-3 heading, and
            // one at level 4 keeps level 4.
            int memberHeadingLevel = Math.Max(level, 3);

            // Control characters are removed before HTML encoding, so the member name cannot break
            // the markup.
            memberDataChapter.AddText(string.Format("{0} {1}", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Member, HttpUtility.HtmlEncode(Presenters.Helpers.RemoveControlChars(member.Name))), null, false, memberHeadingLevel);

            codeBuilder.AddMemberDataHtmlTables(member, memberDataChapter);

            return memberDataChapter;
        }

        // ReinfSectionData
        private static GALVENO.UI.Common.HtmlProtocolChapter GetReinfSectionsChapter(CalcProtocolBuilder.InputParam inputParameters, int level, string outputDir)
        {
            // Builds the list of reinforced sections to print, dropping duplicates, together with
            // display names for proxies with tendons and for tapered sections. The two
            // dictionaries keep the first name found for each key, and later sections with the
            // same key do not change it.
            IList<IReinforcedSection> reinfSectionOldList = new List<IReinforcedSection>();
            IChapterPresentSetting chapterSetting = null;
            Dictionary<ReinfSectionProxy, string> proxyReinfSectionNames = new Dictionary<ReinfSectionProxy, string>();

            Dictionary<IReinforcedSection, string> taperedReinfSectionNames = new Dictionary<IReinforcedSection, string>();

            foreach (ISingleCheckSection section in inputParameters.SelectedSection)
            {
                if (!CalcProtocolBuilderStatic.CheckSectionReportSettingPrint(inputParameters.ControlerState) || section.ReportSetting.SectionDocumentSettings == null || section.ReportSetting.Print == true)
                {
                    // The real reinforced section comes from the project's concrete setup and can
                    // be a proxy.
                    IReinforcedSection realReinfSection = section.GetRealReinfSection(inputParameters.Project.ConcreteSetup);
                    IReinforcedSection reinfSectionOld = realReinfSection;
                    if (realReinfSection is ReinfSectionProxy)
                    {
                        // A proxy with tendon or duct layers is listed itself, so each such
                        // instance gets its own entry. A proxy without them is replaced by its
                        // RealSubject, so proxies sharing a subject collapse into one entry. For
                        // example, two sections using proxies P1 and P2 of subject S print S once
                        // without tendons, but P1 and P2 separately with tendons.
                        if (realReinfSection.TendonLayers != null && realReinfSection.TendonLayers.Count >= 1 || realReinfSection.TendonDuctLayers != null && realReinfSection.TendonDuctLayers.Count >= 1)
                        {
                            // When the selected object has more instances in the project then every instance with tendon must be added, because every instance has different tendon layout.
                            if (!(section is SectionExtremeBase))
                            {
                                string proxyReinfSectionName = string.Empty;
                                // Extreme sections record no proxy name, so their proxy entries
                                // later fall back to the plain section name.
                                if (!proxyReinfSectionNames.TryGetValue((realReinfSection as ReinfSectionProxy), out proxyReinfSectionName))
                                {
                                    proxyReinfSectionNames.Add((realReinfSection as ReinfSectionProxy), section.Description);
                                }
                            }
                            reinfSectionOld = realReinfSection;
                        }
                        else
                        {
                            reinfSectionOld = (realReinfSection as ReinfSectionProxy).RealSubject;
                        }
                    }
                    else if(section.ReinfSection is ITaperedReinfSection)
                    {
                        string taperedReinfSectionName = string.Empty;
                        if (!taperedReinfSectionNames.TryGetValue(realReinfSection, out taperedReinfSectionName))
                        {
                            if (!(section is SectionExtremeBase))
                            {
                                taperedReinfSectionNames.Add(realReinfSection, string.Format("{0} ({1})", section.ReinfSection.Name, section.Description));
                            }
                            else
                            {
                                taperedReinfSectionNames.Add(realReinfSection, section.ReinfSection.Name);
                            }
                        }
                    }

                    // chapterSetting is replaced each time a new reinforced section is added. The
                    // setting from the last added one is then used for every entry in the chapter.
                    if (!reinfSectionOldList.Contains(reinfSectionOld))
                    {
                        reinfSectionOldList.Add(reinfSectionOld);
                        chapterSetting = GetResultChapterSetting(section).GetSetting("CI.Services.Concrete.ReinforcedSection.ReinfSection");
                    }
                }
            }

            // Null tells CreateReport to skip the chapter.
            if (chapterSetting == null || reinfSectionOldList.Count < 1)
            {
                return null;
            }


            string reinfSectionsChapterId = "ExReinforcedSection";
            GALVENO.UI.Common.HtmlProtocolChapter reinfSectionsChapter = new GALVENO.UI.Common.HtmlProtocolChapter() { ChapterId = reinfSectionsChapterId, ChapterLevel = level };
            reinfSectionsChapter.AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ReinfSectList, 1);

            foreach (IReinforcedSection reinfSection in reinfSectionOldList)
            {
                string reinfSectionName = string.Empty;
                string proxySectionName = string.Empty;
                // Naming order: a proxy with a recorded description is shown as the resource
                // label, the name and the description in parentheses. Next comes a recorded
                // tapered name, and finally the label with the plain name.
                if ((reinfSection is ReinfSectionProxy) && proxyReinfSectionNames.TryGetValue((reinfSection as ReinfSectionProxy), out proxySectionName))
                {
                    reinfSectionName = string.Format("{0} {1} ({2})", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ReinfSection, reinfSection.Name, proxySectionName);
                }
                else if(taperedReinfSectionNames.TryGetValue(reinfSection, out proxySectionName))
                {
                    reinfSectionName = string.Format("{0} {1}", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ReinfSection, proxySectionName);
                }
                else
                {
                    reinfSectionName = string.Format("{0} {1}", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ReinfSection, reinfSection.Name);
                }
                // Child chapters sit one level below the list chapter.
                GALVENO.UI.Common.HtmlProtocolChapter oneReinfSectionChapter = GetOneReinfSectionChapter(inputParameters, chapterSetting, reinfSection, reinfSectionName, outputDir, level + 1);

                if (oneReinfSectionChapter != null)
                {
                    reinfSectionsChapter.AddProtocolChapter(oneReinfSectionChapter);
                }
            }

            return reinfSectionsChapter;
        }

        // OneReinfSectionData
        private static UI.Common.HtmlProtocolChapter GetOneReinfSectionChapter(CalcProtocolBuilder.InputParam inputParameters, IChapterPresentSetting chapterSetting, IReinforcedSection reinfSection, string reinfSectionName, string outputDir, int level)
        {
            // The reinforced section Id makes the chapter id distinct, for example
            // ExReinforcedSection3 for Id 3.
            string oneReinfSectionChapterId = string.Format("ExReinforcedSection{0}", reinfSection.Id);
            GALVENO.UI.Common.HtmlProtocolChapter reinfSectionChapter = new GALVENO.UI.Common.HtmlProtocolChapter() { ChapterId = oneReinfSectionChapterId, ChapterLevel = level };

            // Same heading rule as for members: the heading level is never below 3.
            int memberHeadingLevel = Math.Max(level, 3);

            reinfSectionChapter.AddText(HttpUtility.HtmlEncode(Presenters.Helpers.RemoveControlChars(reinfSectionName)), null, false, memberHeadingLevel);

            // The tables and pictures are added after the heading text, so they appear below it.
            AddReinforcementHtmlChapters(reinfSection, chapterSetting, inputParameters, reinfSectionChapter, outputDir);

            return reinfSectionChapter;
        }

        #region ChapterSetting
        /// <summary>
        /// Extreme-base sections carry their presentation setting on the section they wrap, so that
        /// inner section is used. Any other section is cast to SectionBase directly.
        /// </summary>
        private static CheckResultChapterSetting GetResultChapterSetting(ISingleCheckSection section)
        {
            CheckResultChapterSetting setting = null;
            if (section is ISectionExtremeBase)
            {
                setting = ((section as ISectionExtremeBase).Section as SectionBase).PresentationSetting;
            }
            else
            {
                setting = (section as SectionBase).PresentationSetting;
            }

            return setting;
        }
        #endregion

        #region Help Class
        /// <summary>
        /// Carries the project, settings and section selections through every report step. The
        /// default constructor sets only WithOutUI to false and leaves everything else null, so
        /// GenerateDocument returns false until DocumentSetting is assigned.
        /// </summary>
        public class InputParam
        {
            private IEnumerable<ISingleCheckSection> _selectedSection;
            private SectionsInProjectViewModel _sectionsViewModel;

            public InputParam()
            {
                WithOutUI = false;
            }

            /// <summary>
            /// Prepares a headless detailed report over all sections: every picture flag is turned
            /// off, the reinforced section list is disabled, and the state is set to
            /// DetailedDocumentAll with All_Section true and WithOutUI true.
            /// </summary>
            public InputParam(GALVENO.Concrete.SingleCheckProject.SingleCheckProject project, IReinforcedSectModelFactory modelFactory)
            {
                // Named registrations map each result key string to the Block chapter type that
                // renders it.
                Container = new Unity.UnityContainer();
                Container.RegisterType<Block, ChapterOverallCheck>("CI.Services.Concrete.ServicePoint.Results.ResOverallCheck");
                Container.RegisterType<Block, ChapterColumnForcesEc2 >("CI.Services.Concrete.ServicePoint.Results.Ec2.ResColumnsEc2Overall");
                Container.RegisterType<Block, ChapterActionStagesInSectionEC2>("CI.Services.Concrete.ServicePoint.Results.Ec2.ResActionStagesInSectionEC2");
                Container.RegisterType<Block, ChapterCapacityEC2>("CI.Services.Concrete.ServicePoint.Results.Ec2.ResULSDiagramCapacityEC2");
                Container.RegisterType<Block, ChapterShearEc2>("CI.Services.Concrete.ServicePoint.Results.Ec2.ResULSShearEC2");
                Container.RegisterType<Block, ChapterTorsionEc2>("CI.Services.Concrete.ServicePoint.Results.Ec2.ResULSTorsionEC2");
                Container.RegisterType<Block, ChapterInteractionEc2>("CI.Services.Concrete.ServicePoint.Results.Ec2.ResULSInteractionEC2");
                Container.RegisterType<Block, ChapterStressLimitationEC2>("CI.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2");
                Container.RegisterType<Block, ChapterCrackWidthEC2>("CI.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthEC2");
                Container.RegisterType<Block, ChapterDeflectionEC2>("CI.Services.Concrete.ServicePoint.Results.Ec2.ResSLSDeflectionEC2");
                Container.RegisterType<Block, ChapterBrittleFailureEC2>("CI.Services.Concrete.ServicePoint.Results.Ec2.ResSLSBrittleFailureEC2");
                Container.RegisterType<Block, ChapterDetailingEc2>("CI.Services.Concrete.ServicePoint.Results.Ec2.ResULSDetailingEC2");
                Container.RegisterType<Block, ChapterFireResistanceEc2>("CI.Services.Concrete.ServicePoint.Results.Ec2.ResFireResistanceEC2");
                Container.RegisterType<Block, ChapterDesignReinforcementEC2>("CI.Services.Concrete.ServicePoint.Results.Ec2.ResDesignReinforcementEC2");
                Container.RegisterType<Block, ChapterResponseEC2>("CI.Services.Concrete.ServicePoint.Results.Ec2.ResULSResponseEC2");
                Container.RegisterType<Block, ChapterStiffnessEC2> ("CI.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStiffnessEC2");
                Container.RegisterType<Block, ChapterMNKappaDiagramEC2> ("CI.Services.Concrete.ServicePoint.Results.Ec2.ResMNKappaDiagramEC2");
                // Both fatigue result keys resolve to the same chapter type.
                Container.RegisterType<Block, ChapterFatigueEC2>("CI.Services.Concrete.ServicePoint.Results.Ec2.ResFatigueOneCombiEC2");
                Container.RegisterType<Block, ChapterFatigueEC2 > ("CI.Services.Concrete.ServicePoint.Results.Ec2.ResFatigueEC2");
                Container.RegisterType<Block, ChapterCreepAndShrinkageEC2>("CI.Services.Concrete.ServicePoint.Results.Ec2.CreepAndShrinkageCoefficientsEC2");
                Container.RegisterType<Block, ChapterCrossSectionCharacteristicsEC2>("CI.Services.Concrete.ServicePoint.Results.Ec2.ResCrossSectionCharacteristicsEC2");
                Container.RegisterType<Block, ChapterLinearStress>("CI.Services.Concrete.ServicePoint.Results.ResLinearStress");
                Container.RegisterType<Block, ChapterConcreteCoverEC2 > ("CI.Services.Concrete.ServicePoint.Results.Ec2.ResConcreteCoverEC2");
                Container.RegisterType<Block, ChapterStateOfCrossSectionEC2 > ("CI.Services.Concrete.ServicePoint.Results.Ec2.ResStateOfCrossSectionEC2");
                Container.RegisterType<Block, ChapterRedistributionEC2>("CI.Services.Concrete.ServicePoint.Results.ResULSRedistribution");


                // Every section in the project's container is selected, not just a user choice.
                IEnumerable<ISingleCheckSection> selectedSections = project.ContainerStorage.GetContainer<ISingleCheckSection>().GetElements().Values;
                // Turns off AllPicturesEx in every section's document settings.
                selectedSections.ForEach(s => s.ReportSetting.SectionDocumentSettings.AllPicturesEx = false);
                new SectionSelection(selectedSections, null);

                PresentationSetup = project.ResultPresentationSetting;
                DocumentSetting = project.ProjectDataConcrete.DocumentSetting;
                // This change is made on the object the project's document settings return, so
                // CreateReport skips the reinforced section list for this run.
                DocumentSetting.ReinfSectionListEx = false;
                // Assigning SelectedSection also sets SortedSectionSelection to the same unsorted
                // sequence.
                SelectedSection = selectedSections as IEnumerable<ISingleCheckSection>;
                SectionModelFactory = modelFactory;
                Project = project;
                ControlerState = ConcServicePresentStateEnum.DetailedDocumentAll;
                All_Section = true;
                ViewModelOperations = CalcProtocolBuilderStatic.CreateOperations(project.ProjectData.Code);
                // The sections view model is created from the project and then refreshed with the
                // project's sections, so CreateReport's printable check can read their report
                // settings.
                SectionsViewModel = SectionsInProjectViewModel.CreateInstance(project, null);
                SectionsViewModel.RefreshResults(project.Sections as IEnumerable<ISingleCheckSection>);
                // Keeps GenerateDocument from changing the mouse cursor and is also passed to the
                // code builder for each section chapter.
                WithOutUI = true;
            }

           
            #region Property
            public Unity.IUnityContainer Container
            {
                get;
                set;
            }
            public IReinforcedSectModelFactory SectionModelFactory
            {
                get;
                set;
            }


            public IDocumentSetting DocumentSetting
            {
                get;
                set;
            }


            public GALVENO.Concrete.SingleCheckProject.SingleCheckProject Project
            {
                get;
                set;
            }

            /// <summary>
            /// Setting this overwrites SortedSectionSelection. A sorted order must therefore be
            /// assigned after the selection, or it is lost.
            /// </summary>
            public IEnumerable<ISingleCheckSection> SelectedSection
            {
                get
                {
                    return _selectedSection;
                }
                set
                {
                    _selectedSection = value;
                    SortedSectionSelection = value;
                }
            }

            public GALVENO.UI.Services.Concrete.ReinforcedSection.SetupPresenter PresentationSetup
            {
                get;
                set;
            }

            public ConcServicePresentStateEnum ControlerState
            {
                get;
                set;
            }

            /// <summary>
            /// When true, the report covers all sections. This lets non-printing sections be
            /// skipped, enables the brief summary and forces the project data chapter.
            /// </summary>
            public bool All_Section
            {
                get;
                set;
            }

            /// <summary>
            /// Setting this also replaces SortedSectionViewModelSections with the same object, so
            /// any sorting must be assigned afterwards.
            /// </summary>
            public SectionsInProjectViewModel SectionsViewModel
            {
                get
                {
                    return _sectionsViewModel;
                }
                set
                {
                    _sectionsViewModel = value;
                    SortedSectionViewModelSections = value;
                }
            }
            
            public SingleCheckViewModelOperations ViewModelOperations
            {
                get;
                set;
            }

            /// <summary>
            /// True for runs without UI. Then GenerateDocument neither reads nor changes
            /// Mouse.OverrideCursor.
            /// </summary>
            public bool WithOutUI
            {
                get;
                set;
            }

            /// <summary>
            /// CreateReport walks this sequence for the sectional checks, while the member and
            /// reinforced section chapters use SelectedSection.
            /// </summary>
            public IEnumerable<ISingleCheckSection> SortedSectionSelection { get; set; }

            /// <summary>
            /// Source for the brief summary chapter, filtered there to printable sections.
            /// </summary>
            public IEnumerable<ISectionViewModel> SortedSectionViewModelSections { get; set; }

           
            #endregion  
        }
        #endregion
    }
}
