/*
 * Wraps a ReinfCreatorAllCssEdges for binding: each property reads and writes straight through to
 * the creator, and the inputs that change the bar layout also redraw a preview scene. RefreshScene
 * builds that preview on a clone of the creator's section with all reinforcement removed. It lets
 * the creator place bars on the clone, draws the result and the optional cover lines, and then
 * points the creator back at the original section. The constructor must set Creator and the
 * drawing setups before its first RefreshScene call, because the refresh reads them.
 */
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.Ref;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System.Linq;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// ViewModel for <see cref="ReinfCreatorAllCssEdgesPresenter"/>  presenter
    /// </summary>
    public class ReinfCreatorAllCssEdgesVM : CI.Common.NotifyPropertyChangedImpl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReinfCreatorAllCssEdgesVM"/> class.
        /// </summary>
        /// <param name="creator">Reinforced section creator</param>
        public ReinfCreatorAllCssEdgesVM(ReinfCreatorAllCssEdges creator)
        {
            // Assigned first, because the rotation copied below and the closing refresh both read
            // the creator.
            Creator = creator;
            this.scene = new Scene2D();
            this.cssPresenterSetup = new CrossSectionPresenterSetup();
            this.cssPresenterSetup.LcsRotation = Creator.LcsRotation;
            this.setupPresenter = new SetupPresenter();
            // Dimension lines are turned off for the preview drawing.
            this.reinfSectSetup = new ReinfSectDrawingSetup() { DimLines = false };
            // Set through the field, which bypasses the setter's change test and redraw; the
            // refresh at the end of the constructor draws the cover lines once.
            this.drawCoverLine = true;
            this.RefreshScene();
        }

        /// <summary>
        /// Reinforced section creator
        /// </summary>
        public ReinfCreatorAllCssEdges Creator { get; private set; }

        private CI.SceneDrw2D.Scene2D scene;
        private CrossSectionPresenterSetup cssPresenterSetup;
        private SetupPresenter setupPresenter;
        private ReinfSectDrawingSetup reinfSectSetup;

        /// <summary>
        /// Backing field for DrawCoverLine. It is kept here, not on the creator, and only decides
        /// whether PresentCoverLine runs during a refresh.
        /// </summary>
        private bool drawCoverLine;

        /// <summary>
        /// Pokud je příznak nastaven, potom je zobrazena přídavná čára krycí vrstvy otvorů.
        /// </summary>
        public bool DrawCoverLine
        {
            get
            {
                return this.drawCoverLine;
            }
            set
            {
                // Redraws only on a real change, and raises no change notification of its own.
                if (value != this.drawCoverLine)
                {
                    this.drawCoverLine = value;
                    this.RefreshScene();
                }
            }
        }

        /// <summary>
        /// Stored on the creator, and also passed on when cover lines are drawn; PresentCoverLine
        /// further requires that the section has at least one opening.
        /// </summary>
        public bool AddOnOpening
        {
            get
            {
                return this.Creator.AddOnOpening;
            }
            set
            {
                if (value != this.Creator.AddOnOpening)
                {
                    this.Creator.AddOnOpening = value;
                    this.OnPropertyChanged("AddOnOpening");
                    this.RefreshScene();
                }
            }
        }

        /// <summary>
        /// Evaluated on each read from the creator's current section, so it changes whenever the
        /// section does.
        /// </summary>
        public bool PresentAddOnOpening
        {
            get
            {
                return this.AnyOpening();
            }
        }

        /// <summary>
        /// Long. reinf.diam.
        /// </summary>
        [UnitAttribute(UnitConverterType.Distance), LimitingValues(0.001, 0.1)]
        public double LongReinfDiameter
        {
            get
            {
                return this.Creator.LongReinfDiameter;
            }
            set
            {
                // Exact comparison: any different value, however small, triggers a redraw of the
                // whole preview.
                if (this.Creator.LongReinfDiameter != value)
                {
                    this.Creator.LongReinfDiameter = value;
                    this.OnPropertyChanged("LongReinfDiameter");
                    this.RefreshScene();
                }
            }
        }

        /// <summary>
        /// Max bar distance.
        /// </summary>
        [UnitAttribute(UnitConverterType.Distance), LimitingValues(0.001, 10.0)]
        public double MaxBarDistance
        {
            get
            {
                return this.Creator.MaxBarDistance;
            }
            set
            {
                if (this.Creator.MaxBarDistance != value)
                {
                    this.Creator.MaxBarDistance = value;
                    this.OnPropertyChanged("MaxBarDistance");
                    this.RefreshScene();
                }
            }
        }

        /// <summary>
        /// Long. reinf.mat.
        /// </summary>
        public IMatReinforcement LongReinfMaterial
        {
            get
            {
                return this.Creator.LongReinfMaterial;
            }
            set
            {
                // A material change only raises the notification; the scene is left as it was
                // drawn.
                if (value != this.Creator.LongReinfMaterial)
                {
                    this.Creator.LongReinfMaterial = value;
                    this.OnPropertyChanged("LongReinfMaterial");
                }
            }
        }

        /// <summary>
        /// Výparametr Structural Cover of shear reinfocement.
        /// </summary>
        [UnitAttribute(UnitConverterType.Distance), LimitingValues(0.0, 1.0)]
        public double StirrupCover
        {
            get
            {
                return this.Creator.StirrupCover;
            }
            set
            {
                // The attribute allows a cover of 0, while the diameter and bar distance have a
                // lower limit of 0.001.
                if (value != this.Creator.StirrupCover)
                {
                    this.Creator.StirrupCover = value;
                    this.OnPropertyChanged("StirrupCover");
                    this.RefreshScene();
                }
            }
        }

        /// <summary>
        /// Reinforcement creation scene
        /// </summary>
        public CI.SceneDrw2D.Scene2D Scene
        {
            get
            {
                return this.scene;
            }
            set
            {
                // Assigning a scene raises no notification, and the next refresh draws into the
                // new object; after null is assigned, RefreshScene returns at once.
                this.scene = value;
            }
        }

        private void RefreshScene()
        {
            // With no scene there is nothing to draw into, and the Scene notification is not
            // raised either.
            if (this.scene == null)
            {
                return;
            }
            // Cleared before the section test, so a creator with no section yields an empty
            // preview that is still followed by the notification.
            this.Scene.ClearItems();
            if (this.Creator.ReinfSection != null)
            {
                IReinforcedSection reinfSection = this.Creator.ReinfSection;
                // The clone is stripped of all reinforcement, so the preview shows only the bars
                // this creator places, and the original section's reinforcement is left untouched.
                var reinfSectionClone = this.Creator.ReinfSection.CreateCloneReinfSection(null);
                reinfSectionClone.DeleteAllReinforcement(true, true, true, true,true,true);
                // The creator is pointed at the clone only for the steps below, so
                // CreateReinforcement places its bars on the clone.
                this.Creator.ChangeReinforcedSection(reinfSectionClone);

                this.Creator.CreateReinforcement(null, false);
                ReinfSectionPresenter.Present(reinfSectionClone, null, this.scene, this.setupPresenter, string.Empty, null, this.reinfSectSetup);

                if (this.drawCoverLine)
                {
                    this.PresentCoverLine(this.scene);
                }
                // This must come after drawing, because AnyOpening inside PresentCoverLine reads
                // Creator.ReinfSection, which is still the clone at that point. Afterwards the
                // creator holds the original section again.
                this.Creator.ChangeReinforcedSection(reinfSection);
            }

            this.OnPropertyChanged("Scene");
        }

        private void PresentCoverLine(Scene2D scene)
        {
            // Openings are included only when AddOnOpening is set and the section actually has
            // one.
            var offsetPolylines = this.Creator.GetOffsetPolylines(0, this.AddOnOpening && this.AnyOpening());
            if (offsetPolylines != null)
            {
                Scene2D.Pen pen = new Scene2D.Pen();
                pen.Dot(-0.0005);
                // Each value may be null or hold several polylines; polylines without segments are
                // skipped.
                foreach (var val in offsetPolylines.Values)
                {
                    if (val != null)
                    {
                        foreach (var polyline in val.Where(s => s.Segments.Count > 0))
                        {
                            IdaComPoint2D startPoint = polyline.StartPoint;
                            // Each segment is drawn as a straight line from the previous end point
                            // to its own. For a start P0 and segments ending at P1 and P2, lines
                            // P0–P1 and P1–P2 are added, so a curved segment appears as its chord.
                            foreach (ISegment2D segment in polyline.Segments)
                            {
                                scene.AddLine(startPoint, segment.EndPoint, pen, null);
                                startPoint = segment.EndPoint;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// False when the creator has no section or the section has no cross section; otherwise
        /// true as soon as one component's geometry lists at least one opening.
        /// </summary>
        private bool AnyOpening()
        {
            if (this.Creator.ReinfSection != null && this.Creator.ReinfSection.CrossSection != null)
            {
                return this.Creator.ReinfSection.CrossSection.Components.Items.Any(c => c.Geometry.Openings != null && c.Geometry.Openings.Count > 0);
            }
            return false;
        }
    }
}
