/*
 * Draws a reinforced cross-section in a 2D scene and lets the user define the effective torsion
 * perimeter in one of two ways: by picking stirrup vertexes and stirrup intersections, or by
 * picking longitudinal bars. Picks are stored in the DataContext's Vertexes or ReinfBarId lists,
 * and the DataContext must be a ReinfCreatorEffStirrupForTorsionSIA. Two mode flags decide what is
 * drawn, how mouse hits are read and which button labels are shown. Every change goes through
 * RewriteScene, which clears the shared scene and rebuilds it before handing it to the scene
 * control.
 */
using CI.ControlLibraryWpf;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Presenter for effective stirrup for torsion.
    /// </summary>
    public partial class EffStirrupForTorsionPresenterSIA : ObjectPresentationControl
    {
        #region data

        /// <summary>
        /// True while clicks on marks add stirrup vertexes or intersections to vm.Vertexes.
        /// Button1_Click toggles it, and clicking an already picked point clears it.
        /// </summary>
        private bool selectVertexMode = false;
        /// <summary>
        /// True while clicks on bar circles add bar ids to vm.ReinfBarId.
        /// FourthMethod_Button1_Click toggles it, and clicking the first picked bar again clears
        /// it.
        /// </summary>
        private bool selectReinfBarMode = false;

        /// <summary>
        /// One scene that every redraw reuses: RewriteScene clears it and then the Draw methods add
        /// items to it.
        /// </summary>
        private Scene2D scene = new Scene2D();

        #endregion data

        public EffStirrupForTorsionPresenterSIA()
        {
            this.InitializeComponent();
            this.sceneControl2D.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.Hidden;
            this.sceneControl2D.PresenterScene.OnHitMouse += this.OnHitMouseInScene;

            // Any model item change inside this control triggers a full redraw with zoom-to-fit.
            this.AddHandler(WpfModelItemHelper.ModelItemChangedEvent, new ModelItemChangedEventHandler(this.OnModelItemChanged));
        }

        /// <summary>
        /// The DataContext must already be set here, because the cast throws for any other type.
        /// </summary>
        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (ReinfCreatorEffStirrupForTorsionSIA)this.DataContext;
            // With no torsion stirrup, the stirrup-vertex method cannot be used, so its option is
            // disabled and a selected StirrupTorsion method is switched to BoundaryCss.
            if (vm.ReinfSection.ShearReinf.TorsionStirrup == null)
            {
                this.method1.IsEnabled = false;
                if (vm.TorsionCssMethos == GALVENO.Services.MemberData.Concrete.TorsionMethod.StirrupTorsion)
                {
                    vm.TorsionCssMethos = GALVENO.Services.MemberData.Concrete.TorsionMethod.BoundaryCss;
                }
            }

            // For these four polygon shape types, the start-definition and default-shape buttons
            // for picking stirrup vertexes are disabled.
            if (vm.ReinfSection.ShapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.ArbitraryPoly ||
                vm.ReinfSection.ShapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.GeomiPoly ||
                vm.ReinfSection.ShapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.RatanPoly ||
                vm.ReinfSection.ShapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.PolyBuilder)
            {
                this.Button1.IsEnabled = false;
                this.Button2.IsEnabled = false;
            }

            // The intersection list is built only once, on load. Later redraws read
            // vm.StirrupIntersections and skip it when null.
            vm.CreateStirrupIntersections();

            this.RewriteScene(true);
        }

        /// <summary>
        /// The button labels and panel visibility are refreshed first, so they match the current
        /// mode flags even when ReinfSection is null and nothing is drawn.
        /// </summary>
        private void RewriteScene(bool zoomAll = false)
        {
            this.SetButtonText();
            this.DisabledItems();
            this.scene.ClearItems();
            var vm = (ReinfCreatorEffStirrupForTorsionSIA)this.DataContext;
            if (vm.ReinfSection != null)
            {
                // Vertex mode takes precedence over bar mode. Picked items are drawn red and
                // tagged so that OnHitMouseInScene can identify them.
                if (this.selectVertexMode)
                {
                    this.DrawInputStirrupVertex(true, Colors.Red);
                    this.statusText.Text = Resources.SelectStirrupVertex;
                }
                else if (this.selectReinfBarMode)
                {
                    this.DrawInputReinfBars(true, Colors.Red);
                }
                else
                {
                    // When the defined perimeter passes the check, a cloned section's torsion
                    // perimeter is drawn into its own scene and inserted without rotation. When it
                    // fails, the raw input is drawn untagged, so clicks outside an active mode hit
                    // nothing.
                    if (vm.CheckEffStirrupTorsion())
                    {
                        var reinfSection = vm.GetCloneReinfSection();
                        var scenePerim = new Scene2D();
                        if (TorsionCheckPresenter.PresentTorsionStirrup(reinfSection, null, vm.Setup, new SetupPresenter(), scenePerim, null, vm.CssWidth, vm.CssHeight, vm.LcsRotation))
                        {
                            this.scene.AddBlockInsert(scenePerim, 1d, 0, new Point());
                        }
                    }
                    else
                    {
                        if (vm.TorsionCssMethos == GALVENO.Services.MemberData.Concrete.TorsionMethod.BorderReinfBar)
                        {
                            this.DrawInputReinfBars(true, Colors.DimGray);
                        }
                        else
                        {
                            this.DrawInputStirrupVertex(false, Colors.DarkRed);
                        }
                    }

                    // Each non-null non-conformity adds its description on a new line, for example
                    // two items give "desc1\ndesc2". The success text appears only when the list
                    // is null or empty.
                    if (vm.NonConformity != null && vm.NonConformity.Items.Count > 0)
                    {
                        this.statusText.Text = string.Empty;
                        foreach (var nonConformity in vm.NonConformity.Items)
                        {
                            if (nonConformity != null)
                            {
                                var nonConformIssue = vm.Setup.NonConformity.GetNonConformityIssue(nonConformity.Purpose);
                                this.statusText.Text = this.statusText.Text.Length == 0 ? nonConformIssue.Description : this.statusText.Text + "\n" + nonConformIssue.Description;
                            }
                        }
                    }
                    else
                    {
                        this.statusText.Text = Resources.ShapeCreatedSucces;
                    }
                }
            }

            // The scene is always pushed, even if ReinfSection was null, so a cleared scene
            // replaces the old picture. The zoom-to-fit argument is used only on full refreshes,
            // so picking points does not move the view.
            this.sceneControl2D.PresenterScene.RewriteScene(this.scene, true);

            if (zoomAll)
            {
                this.sceneControl2D.PresenterScene.ZoomAll(3);
            }
        }

        /// <summary>
        /// Draws the section, then every torsion-check stirrup. For the StirrupTorsion method it
        /// also draws clickable bullet marks and the polyline through the picked points. tagObject
        /// controls whether marks carry the objects that OnHitMouseInScene dispatches on.
        /// </summary>
        private void DrawInputStirrupVertex(bool tagObject, Color vertColor)
        {
            var vm = (ReinfCreatorEffStirrupForTorsionSIA)this.DataContext;
            var setup = new CrossSectionPresenterSetup();
            setup.LcsRotation = vm.LcsRotation;
            // prezenter
            ReinfSectionPresenter.PresentReinfSectionInDlg(vm.ReinfSection, setup, this.scene, -1, false, false);

            foreach (var stirrup in vm.ReinfSection.ShearReinf.Stirrups.Where(s => s.TorsionCheck))
            {
                var sceneStirrup = ReinfSectionPresenter.PresentOneStirrup(vm.ReinfSection.ShearReinf, stirrup, Colors.DimGray, this.selectVertexMode);
                if (sceneStirrup != null)
                {
                    // The stirrup block is rotated by LcsRotation converted from radians to
                    // degrees, for example π/6 gives 30.
                    this.scene.AddBlockInsert(sceneStirrup, 1, vm.LcsRotation * (180 / System.Math.PI), new Point());
                }
            }

            // Only the StirrupTorsion method shows pickable marks. Other methods stop after the
            // stirrup outlines.
            if (vm.TorsionCssMethos != GALVENO.Services.MemberData.Concrete.TorsionMethod.StirrupTorsion)
            {
                return;
            }

            // The marks and lines below are transformed through this matrix with the same angle as
            // the block inserts, so they line up with the rotated stirrups.
            var centerMatrix = new Matrix();
            centerMatrix.Rotate(vm.LcsRotation * (180 / System.Math.PI));

            // The marks scale with the torsion stirrup diameter. Without a torsion stirrup the
            // fallback is 0.01, which gives a mark size of 0.04.
            var diameter = vm.ReinfSection.ShearReinf.TorsionStirrup != null ? vm.ReinfSection.ShearReinf.TorsionStirrup.Diameter : 0.01;
            var markSize = diameter * 4d;

            foreach (var stirrup in vm.ReinfSection.ShearReinf.Stirrups.Where(s => s.TorsionCheck))
            {
                // Marks are drawn only for stirrups whose input vertexes update successfully.
                // Others keep their outline but offer nothing to pick.
                if (stirrup.UpdateInputVertexes(vm.ReinfSection, null, null))
                {
                    foreach (var vert in stirrup.InpVertexes)
                    {
                        // A full-section polygon vertex with more than one inner point is shown as
                        // one mark per inner point, each tagged with that inner point. The index a
                        // pick is matched by is the position in the inner list.
                        if (vert is GALVENO.Services.Concrete.ReinforcedSection.InputVertexFullCssPoly && (vert as GALVENO.Services.Concrete.ReinforcedSection.InputVertexFullCssPoly).InpVertexes.Count > 1)
                        {
                            foreach (var inpV in (vert as GALVENO.Services.Concrete.ReinforcedSection.InputVertexFullCssPoly).InpVertexes)
                            {
                                // A mark gets the highlight colour when some picked
                                // ReinfSectPointStirrupVert has the same stirrup id and index.
                                // Otherwise it is drawn DimGray.
                                var c = vm.Vertexes.Where(v => v is ReinfSectPointStirrupVert && (v as ReinfSectPointStirrupVert).StirrupID == stirrup.Id && (v as ReinfSectPointStirrupVert).VertexInx == (vert as GALVENO.Services.Concrete.ReinforcedSection.InputVertexFullCssPoly).InpVertexes.IndexOf(inpV)).Count() > 0 ? vertColor : Colors.DimGray;
                                scene.AddMark(centerMatrix.Transform(inpV.PointPoly), Scene2D.MarkShape.Bullet, markSize, c, tagObject ? inpV : null);
                            }

                            continue;
                        }

                        var color = vm.Vertexes.Where(v => v is ReinfSectPointStirrupVert && (v as ReinfSectPointStirrupVert).StirrupID == stirrup.Id && (v as ReinfSectPointStirrupVert).VertexInx == stirrup.InpVertexes.IndexOf(vert)).Count() > 0 ? vertColor : Colors.DimGray;
                        // Ordinary vertexes are tagged with the vertex itself, which lets the
                        // first branch of OnHitMouseInScene find the owning stirrup and the index.
                        scene.AddMark(centerMatrix.Transform(vert.OffsetVertex), Scene2D.MarkShape.Bullet, markSize, color, tagObject ? vert : null);
                    }
                }
            }

            if (vm.StirrupIntersections != null)
            {
                foreach (var point in vm.StirrupIntersections)
                {
                    // Intersections whose first stirrup is no longer in the stirrup list are not
                    // drawn.
                    if (vm.ReinfSection.ShearReinf.Stirrups.Where(v => v.Id == point.StirrupAID).FirstOrDefault() == null)
                    {
                        continue;
                    }

                    // A picked intersection is recognised with CompareVert, so both stirrup ids
                    // and both edge indexes must match in the same A/B order.
                    var color = vm.Vertexes.Where(v => v is ReinfSectPointStirrupsIntersectVert && this.CompareVert((v as ReinfSectPointStirrupsIntersectVert), point)).Count() > 0 ? vertColor : Colors.DimGray;
                    scene.AddMark(centerMatrix.Transform(point.OutPoint), Scene2D.MarkShape.Bullet, markSize, color, tagObject ? point : null);
                }
            }

            // Consecutive picked points are joined in list order with a pen as wide as the stirrup
            // diameter. A closed loop shows because the first point is appended again at the end.
            if (vm.Vertexes.Count > 0)
            {
                Point? lastPoint = null;

                foreach (var reinfPoint in vm.Vertexes)
                {
                    var point = reinfPoint.OutPoint;
                    if (lastPoint != null)
                    {
                        var razPen = new Scene2D.Pen(vertColor, diameter);
                        this.scene.AddLine(centerMatrix.Transform(lastPoint.Value), centerMatrix.Transform(point), razPen);
                    }

                    lastPoint = point;
                }
            }
        }

        /// <summary>
        /// Draws the section, then every unpicked longitudinal bar in DimGray. When at least two
        /// bars are picked it draws the polyline through them, and then draws the picked bars in
        /// vertColor.
        /// </summary>
        private void DrawInputReinfBars(bool tagObject, Color vertColor)
        {
            var vm = (ReinfCreatorEffStirrupForTorsionSIA)this.DataContext;
            var setup = new CrossSectionPresenterSetup();
            setup.LcsRotation = vm.LcsRotation;
            // prezenter
            ReinfSectionPresenter.PresentReinfSectionInDlg(vm.ReinfSection, setup, this.scene, -1, false, false);

            string barText = null;
            foreach (var group in vm.ReinfSection.LongReinf.Groups)
            {
                // Bars already in ReinfBarId are left out here, because the loop further below
                // draws them in the highlight colour.
                foreach (var singleBar in group.Bars.Where(b => !vm.ReinfBarId.Contains(b.Id)))
                {
                    if (singleBar != null)
                    {
                        var sceneStirrup = ReinfSectionPresenter.PresentLongReinfBar(vm.ReinfSection, singleBar, null, Colors.DimGray, tagObject, ref barText);
                        if (sceneStirrup != null)
                        {
                            this.scene.AddBlockInsert(sceneStirrup, 1d, vm.LcsRotation * (180 / System.Math.PI), new Point());
                        }
                    }
                }
            }

            // A bar id that FindBarByID cannot resolve sets lastBar to null. This leaves a gap: no
            // line is drawn to or from the missing bar.
            if (vm.ReinfBarId.Count > 1)
            {
                GALVENO.Services.Concrete.ReinforcedSection.IReinfBarBase lastBar = null;
                var pen = new Scene2D.Pen(vertColor, -0.001);
                var centerMatrix = new Matrix();
                centerMatrix.Rotate(vm.LcsRotation * (180 / System.Math.PI));

                var scenePerim = new Scene2D();

                foreach (var index in vm.ReinfBarId)
                {
                    GALVENO.Services.Concrete.ReinforcedSection.IReinfBarBase bar = vm.ReinfSection.LongReinf.FindBarByID(index);

                    if (bar != null && lastBar != null)
                    {
                        scenePerim.AddLine(lastBar.CentrePoint, bar.CentrePoint, pen);
                    }

                    lastBar = bar;
                }

                this.scene.AddBlockInsert(scenePerim, 1d, vm.LcsRotation * (180 / System.Math.PI), new Point());
            }

            // Of the picked bars, only the first one that is presented can carry a tag. This lets
            // a click on it close the loop in OnHitMouseInScene, while the other picked bars
            // cannot be clicked.
            var isTagData = tagObject;
            string selectedBarText = null;

            foreach (var index in vm.ReinfBarId)
            {
                GALVENO.Services.Concrete.ReinforcedSection.IReinfBarBase singleBar = vm.ReinfSection.LongReinf.FindBarByID(index);

                if (singleBar != null)
                {
                    var sceneBar = ReinfSectionPresenter.PresentLongReinfBar(vm.ReinfSection, singleBar, null, vertColor, isTagData, ref selectedBarText);
                    if (sceneBar != null)
                    {
                        isTagData = false;
                        this.scene.AddBlockInsert(sceneBar, 1, vm.LcsRotation * (180 / System.Math.PI), new Point());
                    }
                }
            }
        }

        /// <summary>
        /// Takes the first scene item under the cursor. In vertex mode only marks count and in bar
        /// mode only circles, and the tag type decides what is recorded. Clicking a point or bar
        /// that is already picked ends the mode, and that point is appended again, which closes the
        /// loop.
        /// </summary>
        private void OnHitMouseInScene(IFrameworkDepend caller, System.Collections.Generic.IList<object> scenedata, Point pt)
        {
            var item = scenedata.OfType<ISceneItem>().FirstOrDefault();
            if (this.selectVertexMode && item != null && item is Scene2D.Mark)
            {
                var vm = (ReinfCreatorEffStirrupForTorsionSIA)this.DataContext;
                if (vm.ReinfSection != null && item.Tag is GALVENO.Services.Concrete.ReinforcedSection.IInputVertexBase)
                {
                    // The vertex must belong to a torsion-check stirrup. For a tag that no such
                    // stirrup contains, nothing is added, but the scene is still redrawn.
                    var stirrup = vm.ReinfSection.ShearReinf.Stirrups.Where(s => s.TorsionCheck && s.InpVertexes.Contains(item.Tag)).FirstOrDefault();
                    if (stirrup != null)
                    {
                        var inx = stirrup.InpVertexes.IndexOf(item.Tag as GALVENO.Services.Concrete.ReinforcedSection.IInputVertexBase);

                        // Picking a vertex that is already in the list ends picking. For example,
                        // A, B, C and then A gives the list A, B, C, A, and the mode is switched
                        // off.
                        if (vm.Vertexes.Where(vert => vert is ReinfSectPointStirrupVert && (vert as ReinfSectPointStirrupVert).StirrupID == stirrup.Id && (vert as ReinfSectPointStirrupVert).VertexInx == inx).Count() > 0)
                        {
                            this.selectVertexMode = false;
                            this.methodType.IsEnabled = true;
                        }

                        var reinfPoint = new ReinfSectPointStirrupVert(stirrup.Id, inx);
                        // The point is stored only if its position can be resolved against the
                        // current section.
                        if (reinfPoint.UpdatePoint(vm.ReinfSection, null, null))
                        {
                            vm.Vertexes.Add(reinfPoint);
                        }
                    }

                    // The view is zoomed to fit only when this click ended picking.
                    this.RewriteScene(!(this.selectVertexMode || this.selectReinfBarMode));

                    return;
                }

                if (vm.ReinfSection != null && item.Tag is ReinfSectPointStirrupsIntersectVert)
                {
                    var point = item.Tag as ReinfSectPointStirrupsIntersectVert;

                    // If this intersection is already picked, vertex mode ends. Otherwise the
                    // current mode value is kept.
                    this.selectVertexMode = vm.Vertexes.Where(v => v is ReinfSectPointStirrupsIntersectVert && this.CompareVert(point, (v as ReinfSectPointStirrupsIntersectVert))).Count() == 0 ? this.selectVertexMode : false;
                    // A new object is built from the clicked intersection before it is stored, so
                    // the list does not hold the scene tag itself.
                    var reinfPoint = new ReinfSectPointStirrupsIntersectVert(point);
                    if (reinfPoint.UpdatePoint(vm.ReinfSection, null, null))
                    {
                        vm.Vertexes.Add(reinfPoint);
                    }

                    if (!this.selectVertexMode)
                    {
                        this.methodType.IsEnabled = true;
                    }

                    this.RewriteScene(!(this.selectVertexMode || this.selectReinfBarMode));

                    return;
                }

                // This branch handles inner points of a full-section polygon vertex. It matches
                // only stirrups that have exactly one input vertex.
                if (vm.ReinfSection != null && item.Tag is GALVENO.Services.Concrete.ReinforcedSection.IInputPointPolyBase)
                {
                    var stirrup = vm.ReinfSection.ShearReinf.Stirrups.Where(s => s.TorsionCheck && s.InpVertexes.Count == 1 && s.InpVertexes.First() is GALVENO.Services.Concrete.ReinforcedSection.InputVertexFullCssPoly && (s.InpVertexes.First() as GALVENO.Services.Concrete.ReinforcedSection.InputVertexFullCssPoly).InpVertexes.Contains(item.Tag)).FirstOrDefault();
                    if (stirrup != null)
                    {
                        var inx = (stirrup.InpVertexes.First() as GALVENO.Services.Concrete.ReinforcedSection.InputVertexFullCssPoly).InpVertexes.IndexOf(item.Tag as GALVENO.Services.Concrete.ReinforcedSection.IInputPointPolyBase);

                        if (vm.Vertexes.Where(vert => vert is ReinfSectPointStirrupVert && (vert as ReinfSectPointStirrupVert).StirrupID == stirrup.Id && (vert as ReinfSectPointStirrupVert).VertexInx == inx).Count() > 0)
                        {
                            this.selectVertexMode = false;
                            this.methodType.IsEnabled = true;
                        }

                        var reinfPoint = new ReinfSectPointStirrupVert(stirrup.Id, inx);
                        if (reinfPoint.UpdatePoint(vm.ReinfSection, null, null))
                        {
                            vm.Vertexes.Add(reinfPoint);
                            // In this branch the scene is redrawn only when the point was added.
                            // If UpdatePoint fails, nothing is redrawn.
                            this.RewriteScene(!(this.selectVertexMode || this.selectReinfBarMode));
                            return;
                        }
                    }
                }
            }
            else if (this.selectReinfBarMode && item != null && item is Scene2D.Circle)
            {
                var vm = (ReinfCreatorEffStirrupForTorsionSIA)this.DataContext;
                // Only circles tagged with a bar are taken. Any other click in bar mode does
                // nothing.
                if (vm.ReinfSection != null && item.Tag is GALVENO.Services.Concrete.ReinforcedSection.IReinfBarBase)
                {
                    var selectBar = item.Tag as GALVENO.Services.Concrete.ReinforcedSection.IReinfBarBase;
                    // Clicking the first picked bar again after at least two picks ends bar mode.
                    // For example, picks 5, 8, 12 and then 5 give the list 5, 8, 12, 5.
                    if (vm.ReinfBarId.Count > 1 && vm.ReinfBarId.FirstOrDefault() == selectBar.Id)
                    {
                        this.selectReinfBarMode = false;
                        this.methodType.IsEnabled = true;
                    }

                    vm.ReinfBarId.Add(selectBar.Id);
                    this.RewriteScene(!(this.selectVertexMode || this.selectReinfBarMode));
                }

                return;
            }
        }

        /// <summary>
        /// Two stirrup-vertex picks are equal when they refer to the same stirrup and the same
        /// vertex index.
        /// </summary>
        private bool CompareVert(ReinfSectPointStirrupVert vertA, ReinfSectPointStirrupVert vertB)
        {
            return vertA.StirrupID == vertB.StirrupID && vertA.VertexInx == vertB.VertexInx;
        }

        /// <summary>
        /// Two intersections are equal only when the A and B stirrup ids and edge indexes match
        /// pairwise. The same crossing with A and B swapped counts as a different one.
        /// </summary>
        private bool CompareVert(ReinfSectPointStirrupsIntersectVert vertA, ReinfSectPointStirrupsIntersectVert vertB)
        {
            return vertA.StirrupAID == vertB.StirrupAID && vertA.StirrupBID == vertB.StirrupBID && vertA.EdgeAInx == vertB.EdgeAInx && vertA.EdgeBInx == vertB.EdgeBInx;
        }

        /// <summary>
        /// Labels and tooltips are chosen from the two mode flags, so they show whether the buttons
        /// start, finish or undo a definition.
        /// </summary>
        private void SetButtonText()
        {
            if (this.selectVertexMode)
            {
                this.Button1.Content = Resources.FinishDefinition;
                this.Button2.Content = Resources.StepBack;
            }
            else
            {
                this.Button1.Content = Resources.StartDefinition;
                this.Button2.Content = Resources.DefaultEffShape;
            }

            if (this.selectReinfBarMode)
            {
                this.fourthMethod_Button1.Content = Resources.FinishDefinitionBars;
                this.fourthMethod_Button1TT.Text = Resources.FinishDefinitionBarsTT;
                this.fourthMethod_Button2.Content = Resources.StepBack;
                this.fourthMethod_Button2TT.Text = Resources.StepBack;
            }
            else
            {
                this.fourthMethod_Button1.Content = Resources.StartDefinitionBars;
                this.fourthMethod_Button1TT.Text = Resources.StartDefinitionBarsTT;
                this.fourthMethod_Button2.Content = Resources.DefaultEffShapeFromBar;
                this.fourthMethod_Button2TT.Text = Resources.DefaultEffShapeFromBarTT;
            }
        }

        /// <summary>
        /// Starts or finishes picking stirrup vertexes. Starting clears the old picks and locks the
        /// method choice until picking ends.
        /// </summary>
        private void Button1_Click(object sender, RoutedEventArgs e)
        {
            this.selectVertexMode = !this.selectVertexMode;
            var vm = (ReinfCreatorEffStirrupForTorsionSIA)this.DataContext;
            if (this.selectVertexMode)
            {
                vm.Vertexes.Clear();
                this.methodType.IsEnabled = false;
            }
            else
            {
                // On finish, the first point is appended when it appears only once, which closes
                // the loop. For example, A, B, C becomes A, B, C, A, while a list already closed
                // by clicking A stays unchanged.
                if (vm.Vertexes.Count > 1)
                {
                    var first = vm.Vertexes.ElementAt(0);

                    // The first point is matched by its own kind, stirrup vertex or
                    // intersection.
                    if (vm.Vertexes.Where(v => (v is ReinfSectPointStirrupVert && first is ReinfSectPointStirrupVert && this.CompareVert(v as ReinfSectPointStirrupVert, first as ReinfSectPointStirrupVert)) || (v is ReinfSectPointStirrupsIntersectVert && first is ReinfSectPointStirrupsIntersectVert && this.CompareVert(v as ReinfSectPointStirrupsIntersectVert, first as ReinfSectPointStirrupsIntersectVert))).Count() == 1)
                    {
                        vm.Vertexes.Add(first);
                    }
                }

                this.methodType.IsEnabled = true;
            }

            this.RewriteScene(true);
        }

        /// <summary>
        /// Outside vertex mode this clears all picks, which resets the default shape. Inside vertex
        /// mode it removes the last pick only. An empty list is left as it is.
        /// </summary>
        private void Button2_Click(object sender, RoutedEventArgs e)
        {
            var vm = (ReinfCreatorEffStirrupForTorsionSIA)this.DataContext;
            if (!this.selectVertexMode)
            {
                vm.Vertexes.Clear();
            }
            else
            {
                if (vm.Vertexes.Count > 0)
                {
                    vm.Vertexes.RemoveAt(vm.Vertexes.Count - 1);
                }
            }

            // The view is zoomed to fit only when no picking mode is active, so undo steps keep
            // the current view.
            this.RewriteScene(!(this.selectVertexMode || this.selectReinfBarMode));
        }

        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {
            this.RewriteScene(true);
        }

        private void OnModelItemChanged(object sender, ModelItemChangedEventArgs e)
        {
            this.RewriteScene(true);
        }

        /// <summary>
        /// Shows only the button panel or grid that belongs to the selected torsion method. The
        /// fourth-method buttons follow the same condition as the fourth-method grid.
        /// </summary>
        private void DisabledItems()
        {
            var vm = (ReinfCreatorEffStirrupForTorsionSIA)this.DataContext;
            this.firstMethodButtons.Visibility = vm.TorsionCssMethos == GALVENO.Services.MemberData.Concrete.TorsionMethod.StirrupTorsion ? Visibility.Visible : Visibility.Collapsed;
            this.thirdMethodGrid.Visibility = vm.TorsionCssMethos == GALVENO.Services.MemberData.Concrete.TorsionMethod.ReinfTorsion ? Visibility.Visible : Visibility.Collapsed;
            this.fourthMethodGrid.Visibility = vm.TorsionCssMethos == GALVENO.Services.MemberData.Concrete.TorsionMethod.BorderReinfBar ? Visibility.Visible : Visibility.Collapsed;

            if (vm.TorsionCssMethos == GALVENO.Services.MemberData.Concrete.TorsionMethod.BorderReinfBar)
            {
                this.fourthMethodButtons.Visibility = Visibility.Visible;
            }
            else
            {
                this.fourthMethodButtons.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Starts or finishes picking bars. Starting clears the bar ids and locks the method
        /// choice.
        /// </summary>
        private void FourthMethod_Button1_Click(object sender, RoutedEventArgs e)
        {
            this.selectReinfBarMode = !this.selectReinfBarMode;
            var vm = (ReinfCreatorEffStirrupForTorsionSIA)this.DataContext;
            if (this.selectReinfBarMode)
            {
                vm.ReinfBarId.Clear();
                this.methodType.IsEnabled = false;
            }
            else
            {
                // On finish with at least two ids, the first id is appended unless the list
                // already ends with it. For example, 5, 8, 12 becomes 5, 8, 12, 5.
                if (vm.ReinfBarId.Count > 1)
                {
                    int first = vm.ReinfBarId.FirstOrDefault();
                    int last = vm.ReinfBarId.LastOrDefault();
                    if (first != last)
                    {
                        vm.ReinfBarId.Add(first);
                    }
                }

                this.methodType.IsEnabled = true;
            }

            this.RewriteScene(true);
        }

        /// <summary>
        /// Inside bar mode this removes the last picked id. Outside it, it clears all ids, which
        /// resets the default shape from bars.
        /// </summary>
        private void FourthMethod_Button2_Click(object sender, RoutedEventArgs e)
        {
            var vm = (ReinfCreatorEffStirrupForTorsionSIA)this.DataContext;
            if (this.selectReinfBarMode)
            {
                if (vm.ReinfBarId.Count > 0)
                {
                    vm.ReinfBarId.RemoveAt(vm.ReinfBarId.Count - 1);
                }
            }
            else
            {
                vm.ReinfBarId.Clear();
            }

            // This zoom check looks only at bar mode, unlike Button2_Click, which checks both
            // modes.
            this.RewriteScene(!this.selectReinfBarMode);
        }
    }
}
