/*
 * Builds the 2D scene content of the tendon designer: time axes of the construction stages and the
 * uncoiled view of the selected design member with its check positions. TimeAxisView sorts the
 * stages by time, converts their times to days, shifted by deltaBeamT where given, and hands
 * per-order times and load case ids to LoadCaseHistory, which does the drawing. TimeAxisViewOld
 * draws its own logarithmic axis instead: stage marks built by TimeAixsPoint, permanent load case
 * labels, a mixer icon and an optional header, all stacked vertically. CheckPositionView validates
 * the selected design member, switches the view setting to uncoiled mode and draws the XZ and/or
 * XY planes with their check positions and optional internal force diagrams.
 */
using CI.Common;
using CI.Common.CheckMember;
using CI.Common.Services;
using CI.Common.Services.Decomposition;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Mathematics;
using GALVENO.Prestress.Calculations;
using GALVENO.Prestress.Calculations.Prestress;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.PresenterSetup.Settings;
using CI.ProjectServices;
using CI.SceneDrw2D;
using GALVENO.StructModel;
using GALVENO.StructModel.Geometry;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Properties;
using GALVENO.UI.Common;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Services.Prestress.Properties;
using GALVENO.UI.Services.Prestress.Settings;
using SyneLin.StructModel.Geometry;
using SyneLin.StructModel.Libraries.ConstructionStage;
using StructuralModelTools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Point = System.Windows.Point;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// View model specific for Concrete
    /// </summary>
    public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
    {
        #region Functions

        /// <summary>
        /// Draws a vertical dash-dot marker with a tooltip at the longitudinal position pos, kept
        /// within the beam's horizontal extent and reaching past its top and bottom edges.
        /// </summary>
        private static void DrawPretenCssPosition(Scene2D scene, double pos, Rect beamBoundary, Matrix matrix, Projection2D plane, Scene2D.Pen pen)
        {
            // vypocet polohy oznaceni
            double markSize = Math.Min(beamBoundary.Height * 0.3, 0.15) * 2.0;

            // vypocet polohy sikme cary
            double posPretenX = Math.Max(beamBoundary.Left, pos);
            // Together with the Max above, this clamps pos into [Left, Right]; with Left 0 and
            // Right 10, a pos of 12 becomes 10 and a pos of -1 becomes 0, so the marker never
            // leaves the beam outline.
            posPretenX = Math.Min(beamBoundary.Right, posPretenX);

            // The ends sit markSize beyond the top and bottom edges. markSize is twice
            // min(0.3·height, 0.15), so a height of 0.4 gives 0.24, and any height of 0.5 or more
            // caps it at 0.3.
            Point posPretenA = new Point(posPretenX, beamBoundary.Top - markSize);
            Point posPretenB = new Point(posPretenX, beamBoundary.Bottom + markSize);

            // The pen keeps the caller's colour at double thickness, with a dash-dot pattern, so
            // the marker differs from the solid outline drawn with the same pen.
            Scene2D.Pen pentLine = new Scene2D.Pen(pen.Color, 2.0 * pen.Thickness);
            pentLine.DashDot();
            var line = scene.AddLine(posPretenA, posPretenB, pentLine);
            line.ToolTip = Resources.PositionOfCssForPreten;
        }

        /// <summary>
        /// Zobrazeni casove osy
        /// </summary>
        /// <param name="scene">scnea</param>
        /// <param name="stagesContainer">stupne</param>
        /// <param name="deltaBeamT">beton</param>
        /// <param name="header">hlavicka</param>
        /// <param name="showLegend">zobrazit legendu</param>
        private static void TimeAxisView(Scene2D scene, CI.DataModel.IContainer<IConstructionStage> stagesContainer, double? deltaBeamT, string header, bool showLegend)
        {
            // Nothing is drawn when the scene or stage container is null or when there are no
            // stages. The header argument is not read by this method.
            if (scene == null || stagesContainer == null || !stagesContainer.Any())
            {
                return;
            }

            // The stages are materialised once so that the sort below does not enumerate the
            // container again.
            List<IConstructionStage> stages = stagesContainer.ToList();

            if (stages == null || !stages.Any())
            {
                return;
            }

            // Time in days as dictonary of order with corresponding name
            int order = 0;
            // Keys are 1-based order numbers that follow the time order. Values are the stage
            // times in days as shown on the axis.
            Dictionary<int, double> times = new Dictionary<int, double>();

            // Load case ids for each order
            Dictionary<int, IList<int>> modelStateIdsTimes = new Dictionary<int, IList<int>>();

            // Identity map from order to order. It is built only because LoadCaseHistory takes a
            // model-to-UI mapping.
            Dictionary<int, int> modelToUiMap = new Dictionary<int, int>();

            // prehled zatezovacich stavu
            List<ILoadCase> lcList = new List<ILoadCase>();

            // Sorting ascending by Time makes order 1 the earliest stage. Stages with equal times
            // keep their relative order, because OrderBy is stable.
            foreach (IConstructionStage node in stages.OrderBy(pt => pt.Time))
            {
                // Konvert of System time to visualization time
                double time = deltaBeamT.HasValue && Extension.IsGreater(node.Time, 0, 1e-10) ? Conversions.SystemToDays(node.Time - deltaBeamT.Value) : Conversions.SystemToDays(node.Time);

                // The prefix increment makes the first key 1. The time stored here is shifted back
                // by deltaBeamT only when a shift is given and the stage time is above zero
                // (tolerance 1e-10), so a stage at time 0 stays at 0 days.
                times.Add(++order, time);

                modelToUiMap.Add(order, order);

                List<int> ids = new List<int>();

                // A stage with null LoadCases still gets its order entry, with an empty id list,
                // so every order key exists in both dictionaries.
                if (node.LoadCases != null)
                {
                    foreach (ILoadCase lc in node.LoadCases)
                    {
                        ids.Add(lc.Id);
                        // lcList collects load cases across all stages. A load case attached to
                        // several stages is added once per stage.
                        lcList.Add(lc);
                    }
                }

                // The ids list lines up with times by the same order key. LoadCaseHistory relies
                // on that key to link times and load cases.
                modelStateIdsTimes.Add(order, ids);
            }

            // The resource strings supply the axis unit, title and legend explanations for
            // permanent, rheological and prestress load cases. showLegend is passed through
            // unchanged.
            LoadCaseHistory.PresentLoadCaseHistory(
                scene,
                times,
                modelStateIdsTimes,
                modelToUiMap,
                lcList,
                showLegend,
                Resources.Days,
                Resources.StructuralResponse,
                Resources.Schematically,
                Resources.Explanations,
                Resources.PermLcExplanation,
                Resources.RheoLcExplanation,
                Resources.PrestressLcExplanation);
        }

        /// <summary>
        /// Zobrazeni casove osy
        /// </summary>
        /// <param name="scene">scnea</param>
        /// <param name="stagesContainer">stupne</param>
        /// <param name="deltaBeamT">beton</param>
        /// <param name="header">hlavicka</param>
        private static void TimeAxisViewOld(Scene2D scene, CI.DataModel.IContainer<IConstructionStage> stagesContainer, double? deltaBeamT, string header)
        {
            // The same guard as TimeAxisView: no scene, no container or no stages means nothing is
            // drawn.
            if (scene == null || stagesContainer == null || !stagesContainer.Any())
            {
                return;
            }

            // news gathers the axis, stage marks, casting mark and mixer icon. It is composed
            // later with the load case lines and labels into the caller's scene.
            Scene2D news = new Scene2D();

            // med (den) - prevod na logaritmickou osu
            double beamT = Conversions.SystemToDays(stagesContainer.Min(c => c.Time));
            // Without deltaBeamT, the axis runs from the earliest to the latest stage time in
            // days, and beamT is the reference passed to every ToLogAxis call.
            double timeMax = Conversions.SystemToDays(stagesContainer.Max(c => c.Time));

            // With a shift, the axis origin becomes 0. A negative shift also lengthens the axis
            // end by |deltaBeamT|, which matches the forward move of the stage marks below.
            if (deltaBeamT.HasValue)
            {
                beamT = 0;

                if (Extension.IsLesser(deltaBeamT.Value, 0, 1e-10))
                {
                    timeMax = Conversions.SystemToDays(stagesContainer.Max(c => c.Time) + Math.Abs(deltaBeamT.Value));
                }
            }

            // p1 is the axis origin. p2 is the axis end plus one tenth of the log span, which
            // leaves room past the last stage for the arrow head and for the load case lines that
            // run to p2.
            Point p1 = new Point(Conversions.ToLogAxis(beamT, beamT), 0);
            Point p2 = new Point(Conversions.ToLogAxis(timeMax, beamT) + (Conversions.ToLogAxis(timeMax - beamT, beamT) / 10.0), 0);
            Point p3 = p1;
            Point p4 = p2;

            // With a positive shift, the solid axis starts at the position of deltaBeamT instead
            // of the origin. The part before it is drawn dashed below.
            if (deltaBeamT.HasValue && Extension.IsGreater(deltaBeamT.Value, 0, 1e-10))
            {
                p3 = new Point(Conversions.ToLogAxis(Conversions.SystemToDays(deltaBeamT.Value), beamT), 0);
            }

            Color axesColor = Colors.DarkOliveGreen;
            // The negative thickness and mark size are passed as they are. The same sign
            // convention is used for every size in this method.
            var axesPen = new Scene2D.Pen(axesColor, -0.0005);
            double markSize = -0.004;

            // A solid axis from p3 to p4, with a short arrow head at the end.
            news.AddLineMarked(p3, p4, null, Scene2D.CommonShape.ShortArrowEnd, markSize, axesPen);

            // Pokud zacatek korektni, tak do zobrazeni pridame i linii zacatku reologie
            if (deltaBeamT.HasValue && Extension.IsGreater(deltaBeamT.Value, 0, 1e-10))
            {
                // Adds the dashed segment from the origin up to the position of a positive
                // deltaBeamT, so the axis appears solid only from that point on.
                p3 = p1;
                p4 = new Point(Conversions.ToLogAxis(Conversions.SystemToDays(deltaBeamT.Value), beamT), 0);
                Scene2D.Pen pen = new Scene2D.Pen(axesColor, -0.0005);
                pen.Dash(-0.0025);
                news.AddLine(p3, p4, pen);
            }

            // Zaostrovani na stupni
            List<IConstructionStage> cnt = stagesContainer.ToList();

            if (cnt == null || !cnt.Any())
            {
                return;
            }

            List<Scene2D> lcList = new List<Scene2D>();
            List<Scene2D> textList = new List<Scene2D>();
            bool oneLine = false;
            string time0 = string.Empty;

            // When a shift is given but is zero or negative, the first stage is labelled with the
            // casting text instead of its name. time0 is cleared after the first iteration, so
            // only that stage is affected.
            if (deltaBeamT.HasValue && !Extension.IsGreater(deltaBeamT.Value, 0, 1e-10))
            {
                time0 = Resources.Casting;
            }

            foreach (IConstructionStage node in cnt.OrderBy(pt => pt.Time))
            {
                double time = node.Time;

                // time sets where the mark is placed and timePosition sets the time text shown at
                // it. With a positive shift of 5 and a stage at 20, the mark sits at 20 and reads
                // 15. With a shift of -5, a stage at 20 moves to 25 for both, while a stage at 0
                // stays at 0.
                double timePosition = time;

                // A shift within 1e-9 of zero is treated as no shift, so both values stay the raw
                // stage time.
                if (deltaBeamT.HasValue && !Extension.IsZero(deltaBeamT.Value, 1e-9))
                {
                    if (Extension.IsGreater(deltaBeamT.Value, 0, 1e-10))
                    {
                        timePosition -= deltaBeamT.Value;
                    }
                    else
                    {
                        if (Extension.IsGreater(time, 0, 1e-10))
                        {
                            time += Math.Abs(deltaBeamT.Value);
                            timePosition = time;
                        }
                    }
                }

                string name = time0.Equals(string.Empty) ? node.Name : time0;

                // The label block is built at the origin and moved to its place on the axis by the
                // block insert below.
                Scene2D point = TimeAixsPoint(timePosition, name, markSize, axesColor);
                time0 = string.Empty;

                if (point != null)
                {
                    // The mark position uses days of the possibly moved time on the same log scale
                    // as the axis ends.
                    Point pointPosition = new Point(Conversions.ToLogAxis(Conversions.SystemToDays(time), beamT), 0);
                    news.AddBlockInsert(point, 1D, 0D, pointPosition, null);

                    // Load case lines and labels are drawn only without a shift. In shifted views
                    // only the stage marks appear.
                    if (!deltaBeamT.HasValue)
                    {
                        Color color = Colors.DarkOliveGreen;
                        Scene2D.Pen pen = new Scene2D.Pen(color, -0.002);

                        // Zobrazeni nazvu LC
                        IEnumerable<ILoadCase> loadCases = node.LoadCases.Where(lc => lc.LoadType == LoadCaseType.Permanent);

                        // Several permanent load cases are joined into one label. A name is
                        // appended while the joined length plus the name stays under 60, and the
                        // first name is always accepted. The first name that does not fit adds ",
                        // ..." and stops further names; for names of 30 and 35 characters, the
                        // result is the first name followed by ", ...".
                        if (loadCases.Count() > 1)
                        {
                            string name1 = string.Empty;
                            int maxLength = 60;
                            bool makePoints = true;
                            foreach (ILoadCase lc in loadCases)
                            {
                                // Load cases with empty names are skipped and never count toward
                                // the length limit.
                                if (!lc.Name.Equals(string.Empty))
                                {
                                    if (makePoints)
                                    {
                                        if ((name1.Length + lc.Name.Length < maxLength) || (name1.Equals(string.Empty)))
                                        {
                                            name1 += name1.Equals(string.Empty) ? lc.Name : ", " + lc.Name;
                                        }
                                        else
                                        {
                                            name1 += ", ...";
                                            makePoints = false;
                                        }
                                    }
                                }
                            }

                            // The line and label are emitted only when at least one name was
                            // collected, so lcList and textList grow in pairs.
                            if (!name1.Equals(string.Empty))
                            {
                                Scene2D lc0 = new Scene2D();
                                // Each label gets a line from its stage mark to the axis end p2.
                                lc0.AddLine(pointPosition, p2, pen);
                                lcList.Add(lc0);

                                lc0 = new Scene2D();
                                // oneLine is false here, so the label is anchored at the stage
                                // mark position.
                                lc0.AddText(name1, markSize, oneLine ? new Point() : pointPosition, 0, Scene2D.TextAlign.Left, new Scene2D.FontPattern(string.Empty, color, Scene2D.FontStyle.Normal));
                                textList.Add(lc0);
                            }
                        }
                        else
                        {
                            // Zero or one permanent load case: each gets its own line and label. A
                            // stage with none adds nothing to either list.
                            foreach (ILoadCase lc in loadCases)
                            {
                                Scene2D lc0 = new Scene2D();
                                lc0.AddLine(pointPosition, p2, pen);
                                lcList.Add(lc0);

                                lc0 = new Scene2D();
                                lc0.AddText(lc.Name, markSize, oneLine ? new Point() : pointPosition, 0, Scene2D.TextAlign.Left, new Scene2D.FontPattern(string.Empty, color, Scene2D.FontStyle.Normal));
                                textList.Add(lc0);
                            }
                        }
                    }
                }
            }

            // With a positive shift, an extra casting mark reading time 0 is placed at the
            // position of deltaBeamT, where the solid part of the axis begins.
            if (deltaBeamT.HasValue && Extension.IsGreater(deltaBeamT.Value, 0, 1e-10))
            {
                Scene2D point = TimeAixsPoint(0, Resources.Casting, markSize, axesColor);

                if (point != null)
                {
                    Point pointPosition = new Point(Conversions.ToLogAxis(Conversions.SystemToDays(deltaBeamT.Value), beamT), 0);
                    news.AddBlockInsert(point, 1D, 0D, pointPosition, null);
                }
            }

            // konec zaostrovani na stupni

            // info o mixeru - optimalni delka osy se nezmeni
            System.Windows.Media.Imaging.BitmapImage mixerImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"pack://application:,,,/CI.PrestressUI;component/Images/" + @"Mixer.png"));

            // The icon's size is one tenth of the axis end coordinate. It is placed at the origin
            // with a square rectangle, so the axis length is unchanged.
            double iconSize = p2.X / 10;

            news.AddImage(mixerImage, new Rect(0, 0, iconSize, iconSize));

            // spojeni os s nazvy LC
            List<Scene2D> sceneList = new List<Scene2D>();

            if (lcList != null && textList != null && lcList.Count == textList.Count)
            {
                // Both lists are reversed together to keep each line paired with its label, so
                // later stages come first in the stack.
                lcList.Reverse();
                textList.Reverse();

                int count = lcList.Count;

                if (oneLine)
                {
                    // The grid has two rows, lines above labels, and one column per load case plus
                    // a last column holding the axis scene in the first row.
                    Scene2D[,] grid = new Scene2D[2, count + 1];

                    for (int i = 0; i < count; i++)
                    {
                        grid[0, i] = lcList[i];
                        grid[1, i] = textList[i];
                    }

                    grid[0, count] = news;

                    Scene2D sceneLineT = new Scene2D();
                    sceneLineT.AddBlockInsertGrid(grid, 0, new Point(0, 0), -0.001);
                    sceneList.Add(sceneLineT);
                }
                else
                {
                    // Each line and label pair is stacked vertically as its own block. The axis
                    // scene is added after all pairs.
                    for (int i = 0; i < count; i++)
                    {
                        List<Scene2D> stack = new List<Scene2D>();
                        stack.Add(lcList[i]);
                        stack.Add(textList[i]);

                        Scene2D sceneStack = new Scene2D();
                        sceneStack.AddBlockInsertStack(stack, 0, new Point(0, 0), -0.0001, Scene2D.BlockInsertStack.Orientation.Vert);
                        sceneList.Add(sceneStack);
                    }

                    sceneList.Add(news);
                }
            }
            else
            {
                sceneList.Add(news);
            }

            // popis casove osy
            if (!header.Equals(string.Empty))
            {
                // A non-empty header is added as the last block, in the axis colour.
                Scene2D sceneHeader = new Scene2D();
                Scene2D.FontPattern fonPatternHeader = new Scene2D.FontPattern(string.Empty, axesColor, Scene2D.FontStyle.Normal);
                sceneHeader.AddText(
                    header,
                    -0.005,
                    new Point(),
                    0,
                    Scene2D.TextAlign.Left,
                    fonPatternHeader);
                sceneList.Add(sceneHeader);
            }

            // All blocks are stacked vertically into the caller's scene, spaced by markSize.
            scene.AddBlockInsertStack(sceneList, 0, new Point(0, 0), markSize, Scene2D.BlockInsertStack.Orientation.Vert);
        }

        /// <summary>
        /// Builds one axis mark as a standalone scene at its own origin: a hatched triangle, the
        /// formatted time centred above it and, when given, the name at angle 15.
        /// </summary>
        private static Scene2D TimeAixsPoint(double time, string name, double size, Color color)
        {
            Scene2D point = new Scene2D();
            point.DefaultPen = new Scene2D.Pen(color, 0);

            // TimeConverter formats the raw time value into the displayed text, so callers pass
            // times in the same units as the stage times.
            StraightConverter unitConverter = new CI.Common.UnitConverters.TimeConverter();
            string timeText = (string)unitConverter.Convert(time, typeof(double), null, null);

            // Model timeline mark
            point.AddMark(new Point(), Scene2D.MarkShape.TriangleScHatched, size, color);

            Scene2D.FontPattern fonPattern = new Scene2D.FontPattern(string.Empty, color, Scene2D.FontStyle.Normal, Colors.White);

            // point (main horizontal alignement of text is important for line break algorithm!!!, vertical alignment is ok)
            var text = point.AddText(timeText, size, new Point(), 0, Scene2D.TextAlign.Center | Scene2D.TextAlign.Bottom, fonPattern) as Scene2D.Text;
            // The time text is raised by the mark size so it clears the triangle drawn at the
            // origin.
            text.AlignOffset = new Point(0, size);

            // The name is added only when non-empty. It uses the same upward offset, with
            // right/bottom alignment, so it sits beside the time text.
            if (!name.Equals(string.Empty))
            {
                text = point.AddText(name, size, new Point(), 15, Scene2D.TextAlign.Bottom | Scene2D.TextAlign.Right, fonPattern) as Scene2D.Text;
                text.AlignOffset = new Point(0, size);
            }

            return point;
        }

        /// <summary>
        /// Check position presentation
        /// </summary>
        /// <param name="scene">scene where presentation should be shown</param>
        private void CheckPositionView(Scene2D scene)
        {
            // The three checks each show their own message and stop: no selected design member, no
            // members in it, or a design member that is not valid for the structural model.
            if (ActualDesignMember == null)
            {
                AddNoBeamMessage(scene);
                return;
            }

            if (ActualDesignMember.Members == null || !ActualDesignMember.Members.Any())
            {
                AddNoMemberMessage(scene);
                return;
            }

            if (!PrestressedDesignMemberTools.IsValidDesignMember(Project.StructuralModel, ActualDesignMember))
            {
                AddNoValidDesignMemberMessage(scene);
                return;
            }

            // if valid CheckPosition is selected, its position will override pos displayed from CheckPosition
            bool designMemberPositions = true;
            // When a check position, a cross-section and a mapper are all available, the
            // cross-section position is set from the mapped check position. designMemberPositions
            // is then false, so the planes below are drawn without that cross-section.
            if (DesignMembers?.ActualDesignMember?.CheckPositions?.ActualCheckPosition is { } actualCheckPosition &&
                DesignMembers.ActualDesignMember.ActualCss is { } actualCss &&
                DesignMembers.ActualDesignMember.DesignMemberCheckMemberMapper is { } designMemberMapper)
            {
                DesignMembers.ActualDesignMember.ActualCss.CssPosition = designMemberMapper.MemberPosition(actualCheckPosition.TotalPosition, true, false);
                designMemberPositions = false;
            }

            // zobrazeni detailu
            if (GetViewSetting().ViewMode == ViewMode.Tree)
            {
                // Tree mode shows only the cross-section detail. The uncoiled planes below are not
                // drawn.
                CheckPositionCssView(scene);
                return;
            }

            IConstructionStage lastConstructionStage = null;

            // In a staged model, the selected check stage is used, or else the latest stage by
            // time. In an unstaged model, lastConstructionStage stays null.
            if (project.IsStructuralModelStaged)
            {
                if (DesignMembers.ActualDesignMember.PrestressedAttribute.SelectedCheckConstructionStage == null)
                {
                    var stages = StructuralModelTools.ConstructionStageTools.GetConstructionStageOrderedByTime(Project.StructuralModel);
                    if (stages != null)
                        lastConstructionStage = stages.LastOrDefault();
                }
                else
                {
                    lastConstructionStage = DesignMembers.ActualDesignMember.PrestressedAttribute.SelectedCheckConstructionStage.Stage;
                }
            }

            // This changes the shared view setting to Uncoiled. It comes after the tree-mode
            // check, so a tree view is never switched here.
            GetViewSetting().ViewMode = ViewMode.Uncoiled;

            var pen = new Scene2D.Pen(Colors.Blue, -0.0002);
            // The blue pen marks every check position. The red pen redraws the selected one, which
            // is drawn after the others.
            var penCrizole = new Scene2D.Pen(Colors.Red, -0.0005);

            bool dimensionLines = PresentationSettings.UncoiledView.DimensionLines;
            var uncoiledViewSettings = new UncoiledViewSetting(false, false, false, dimensionLines, PresentationSettings.UncoiledView.MemberNumber);

            // check member for selected DesignMember
            var checkMember = StructuralModelTools.MemberDesignGroupTools.GetCheckMember(Project.StructuralModel, ActualDesignMember);
            // Only a compound one-dimensional check member can be drawn. Any other check member,
            // or none, ends the view with nothing added.
            if (checkMember == null)
                return;

            var compountCheckMember = checkMember as ICompoundCheckMember1D;
            if (compountCheckMember == null)
                return;

            // The mapper converts check-position totals into member positions for placing the
            // markers.
            var memberCheckMemberMapper = DesignMemberCheckMemberMapper.CreateDesignMemberCheckMemberMapper(Project.StructuralModel, ActualDesignMember, compountCheckMember);

            #region pohled kolmý k ose

            Scene2D sceneXZ = null;
            Scene2D sceneXY = null;

            // pohled XZ
            if (PresentationSettings.UncoiledView.ViewXZ)
            {
                // kotouc vzdy vepred
                int tendonOrder = 1;
                sceneXZ = new Scene2D();
                // UncoiledViewPlane draws the plane into sceneXZ and returns the beam boundary and
                // matrix used by DrawCheckPosition. The tendonOrder output is not read afterward.
                Rect beamBoundary = UncoiledViewPlane(ActualDesignMember, null, designMemberPositions ? DesignMembers.ActualDesignMember.ActualCss : null, ActualTendon, Project, sceneXZ, Projection2D.XZ, 0, PresentationSettings.UncoiledView.ScaleFactorXZ, uncoiledViewSettings, PresentationSettings, Tendons, lastConstructionStage, out Matrix matrix, out tendonOrder);

                if (memberCheckMemberMapper is { })
                {
                    // Each check position of type ICheckPositionOnDesignMember1D is mapped to a
                    // member position and drawn with the blue pen.
                    foreach (var position in compountCheckMember.CheckPositions.OfType<ICheckPositionOnDesignMember1D>())
                    {
                        double pos = memberCheckMemberMapper.MemberPosition(position.TotalPosition, true, false);
                        DrawCheckPosition(sceneXZ, position, pos, beamBoundary, matrix, Projection2D.XZ, pen);
                    }

                    // The selected check position is drawn again with the red pen.
                    if (DesignMembers.ActualDesignMember.CheckPositions.ActualCheckPosition is { } actualCheckPosition1)
                    {
                        double pos = memberCheckMemberMapper.MemberPosition(actualCheckPosition1.CheckPosition.TotalPosition, true, false);
                        DrawCheckPosition(sceneXZ, actualCheckPosition1.CheckPosition, pos, beamBoundary, matrix, Projection2D.XZ, penCrizole);
                    }
                }
            }

            // pohled XY
            if (PresentationSettings.UncoiledView.ViewXY)
            {
                // kotouc vzdy vepred
                int tendonOrder = 1;
                sceneXY = new Scene2D();
                // The same steps as the XZ view, for the XY projection with its own scale factor.
                Rect beamBoundary = UncoiledViewPlane(ActualDesignMember, null, designMemberPositions ? DesignMembers.ActualDesignMember.ActualCss : null, ActualTendon, Project, sceneXY, Projection2D.XY, 0, PresentationSettings.UncoiledView.ScaleFactorXY, uncoiledViewSettings, PresentationSettings, Tendons, lastConstructionStage, out Matrix matrix, out tendonOrder);

                if (memberCheckMemberMapper is { })
                {
                    foreach (var position in compountCheckMember.CheckPositions.OfType<ICheckPositionOnDesignMember1D>())
                    {
                        double pos = memberCheckMemberMapper.MemberPosition(position.TotalPosition, true, false);
                        DrawCheckPosition(sceneXY, position, pos, beamBoundary, matrix, Projection2D.XY, pen);
                    }

                    if (DesignMembers.ActualDesignMember.CheckPositions.ActualCheckPosition is { } actualCheckPosition1)
                    {
                        double pos = memberCheckMemberMapper.MemberPosition(actualCheckPosition1.CheckPosition.TotalPosition, true, false);
                        DrawCheckPosition(sceneXY, actualCheckPosition1.CheckPosition, pos, beamBoundary, matrix, Projection2D.XY, penCrizole);
                    }
                }
            }

            IList<Scene2D> list = new List<Scene2D>();
            if (sceneXZ != null)
            {
                if (DrawResultsDiagram)
                {
                    // The XZ plane gets PresentInternalForces(1) and the XY plane gets
                    // PresentInternalForces(0), each inserted at the plane's origin.
                    Scene2D xz = PresentInternalForces(1);
                    sceneXZ.AddBlockInsert(xz, 1D, 0D, new Point(0, 0));
                }

                list.Add(sceneXZ);
            }

            if (sceneXY != null)
            {
                if (DrawResultsDiagram)
                {
                    Scene2D xz = PresentInternalForces(0);
                    sceneXY.AddBlockInsert(xz, 1D, 0D, new Point(0, 0));
                }

                list.Add(sceneXY);
            }

            if (list.Any())
            {
                double height = -0.003;
                // The planes are stacked vertically, XZ before XY. If neither view is enabled, the
                // scene is left unchanged.
                scene.AddBlockInsertStack(list, 0, new Point(0, 0), height, Scene2D.BlockInsertStack.Orientation.Vert);
            }

            #endregion // pohled kolmý k ose
        }

        #endregion
    }
}
