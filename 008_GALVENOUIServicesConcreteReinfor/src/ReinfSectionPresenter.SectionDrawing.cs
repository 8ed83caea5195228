/*
 * Builds the 2D drawing of a reinforced concrete section and the static colour getters used
 * alongside it. Present is the entry point. It hands sections with subsections to
 * PresentSubSections and gives a missing section an empty scene. Otherwise it draws the concrete
 * polygon into a working scene and adds the details selected by the flag bits of the drawing setup
 * and by the active tab name. It then places that scene with its side dimension scenes in a grid
 * and inserts the result into the caller's scene. The static cssPresenter is created once and
 * reused by Present and PresentStirrups across calls.
 */
using GALVENO.Basic.Abstract.Math;
using GALVENO.Geom3D.Abstract;
using GALVENO.Services.Concrete.CrossSection;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.SoftComponents.DataTypes;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.ServicesPresentation.Concrete.ReinfSect;
using GALVENO.UI.Services.Concrete.ReinfSect;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using SC2D = CI.SceneDrw2D;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection
    {
    public static partial class ReinfSectionPresenter
        {
        #region Stres-strain colors
        /// <summary>
        /// Each getter builds a fresh ReinfSectColorsSetup through Create on every call and returns
        /// one of its colours, so nothing is cached here.
        /// </summary>
        public static Color GetStressStrainReinfColor ()
          => ReinfSectColorsSetup.Create ().StressStrainReinfColor;

        public static Color GetStressStrainReinfInitColor ()
          => ReinfSectColorsSetup.Create ().StressStrainReinfInitColor;

        public static Color GetStressStrainReinfTotalColor ()
          => ReinfSectColorsSetup.Create ().StressStrainReinfTotalColor;

        public static Color GetStressStrainTendonColor ()
          => ReinfSectColorsSetup.Create ().StressStrainTendonColor;

        public static Color GetStressStrainTendonInitColor ()
          => ReinfSectColorsSetup.Create ().StressStrainTendonInitColor;

        public static Color GetStressStrainTendonTotalColor ()
          => ReinfSectColorsSetup.Create ().StressStrainTendonTotalColor;

        public static Color GetYieldConcrColor ()
          => ReinfSectColorsSetup.Create ().YieldConcrColor;

        public static Color GetYieldReinfColor ()
          => ReinfSectColorsSetup.Create ().YieldReinfColor;
        #endregion

        #region Methods

        #region Private Methods
        static void Present (
          IReinforcedSection reinfSection,
          SC2D.Scene2D scene,
          SetupPresenter mySetupPresenter,
          string typeTagObject,
          Func<object, object> viewModelProvider,
          ReinfSectDrawingSetup drawingSetup,
          string actualTabName = "",
          bool addReinfSectionName = true
          )
          {
            #region Setups
            // A null setup is replaced by the default one, so every later read of Dimension,
            // DetailsToPresentOption or the Show flags can go ahead without a null check.
            drawingSetup = drawingSetup ?? ReinfSectDrawingSetup.Create ();
            #endregion
            // Sections with subsections are drawn entirely by PresentSubSections and the method
            // returns, so actualTabName and the detail flags play no part for them.
            if (reinfSection != null && reinfSection.HasSubSections)
                {
                PresentSubSections (
                  reinfSection,
                  scene,
                  mySetupPresenter,
                  typeTagObject,
                  viewModelProvider,
                  drawingSetup.Dimension,
                  drawingSetup.ShowReinfObjDims,
                  null,
                  addReinfSectionName);
                return;
                }
            else if (reinfSection == null || reinfSection.ConcrSection == null)
                {
                // A missing section or missing concrete section gets an empty scene. This guard
                // must stay ahead of every use of reinfSection.ConcrSection below.
                ReinfSectScene.Create (scene, false);
                return;
                }
            #region Scenes 2D

            // prevAlfa is reused as a per-step flag. Before most presenters it is set to whether
            // typeTagObject matches that presenter's object kind. Presenters that do not set it
            // receive whatever value was set last.
            var prevAlfa = false;
            // This is used to draw with scale near-equals to 1.0
            scene.Scale = 1;
            scene.Culture = CultureInfo.CurrentCulture;
            // Collects the whole section drawing, which later becomes the centre cell of the
            // layout grid.
            var sceneSections = new SC2D.Scene2D ();
            // cssPresenter is built only on the first call. Later calls keep its dimensioning,
            // contour-point setting and drawing width, even if mySetupPresenter or drawingSetup
            // differ.
            if (cssPresenter == null)
                CreateCrossSectionPresenterSetup (mySetupPresenter, drawingSetup);

            // Polygon dimensioning of reinforcing objects is cleared first, so only the
            // Cross-Section tab below can switch it on.
            cssPresenter.ShowRfObjectsDimensioning = false;
            #region Create new scene(s) to show dimensioning and details of each reinforcing typed object
            prevAlfa = typeTagObject.IsEqualTo ("Cross-Section");
            var dimension = drawingSetup.Dimension;

            // The tab name chooses the dimension flag for the polygon drawing. The default empty
            // tab name falls through to the drawing setup's own Dimension.
            if (actualTabName.Equals ("Cross-Section"))
                {
                dimension = cssDimLineSetting.ShowCssDimLine;
                cssPresenter.ShowRfObjectsDimensioning = true;
                cssPresenter.ShowReinfObjects = true;
                }
            else if (actualTabName.Equals ("Stirrup"))
                {
                dimension = cssDimLineSetting.ShowCssDimLine;
                }
            else if (actualTabName.Equals ("Bar"))
                {
                // The flag is true only when the section has no bars and bar dimension lines are
                // off. For example, 0 bars with ShowReinfDimLine false gives true, while 3 bars
                // gives false whatever the setting.
                dimension = (reinfSection.BarStore.Bars.Count <= 0) && !barDimLineSetting.ShowReinfDimLine;
                }
            else if (actualTabName.Equals ("Tendon"))
                {
                // Both the clamped tendon store and the tendon store must be empty, and tendon
                // dimension lines off, for this to be true.
                dimension = (reinfSection.ClamTendonStore.Count <= 0) && (reinfSection.TendonStore.Count <= 0)
                  && !tendonDimLineSetting.ShowReinfDimLine;
                }
            else
                dimension = drawingSetup.Dimension;
            #endregion Create new scene(s) to show dimensioning and details of each reinforcing typed object

            // Present Cross-section
            CrossSectionTools.DrawPolygon (
                reinfSection.ConcrSection,
                sceneSections,
                cssPresenter,
                prevAlfa,
                viewModelProvider,
                dimension,
                true,
                null,
                0d,
                drawingSetup.ShowReinfObjDims);

            // Cleared right after the polygon is drawn, so the Cross-Section tab's dimensioning
            // affects only the DrawPolygon call.
            cssPresenter.ShowRfObjectsDimensioning = false;
            // Paint Reinforced Section's Geometric Items
            if ((drawingSetup.DetailsToPresentOption & ReinfSectDrawingSetup.DetailsToPresent.DrawGeometricItemDetails) != ReinfSectDrawingSetup.DetailsToPresent.None)
                {
                prevAlfa = typeTagObject.IsEqualTo ("Tendon");
                GeometricItemsSumaryPresenter.Present (reinfSection, sceneSections, drawingSetup, prevAlfa);
                }

            // The four side scenes and the summed-dimension scene stay null unless the Bar or
            // Tendon dimensioning below fills them. They then become the cells around the section
            // in the grid.
            SC2D.Scene2D sceneIntRbL = null;
            SC2D.Scene2D sceneIntRbR = null;
            SC2D.Scene2D sceneIntRbT = null;
            SC2D.Scene2D sceneIntRbB = null;
            SC2D.Scene2D sceneSumDimL = null;
            // When integral face layers are shown, face-fibre marking takes the place of the
            // integral layer drawing rather than being added to it.
            if (mySetupPresenter.ShowIntegralFacesReinfLayers)
                {
                if (mySetupPresenter.ShowFaceFibers)
                    ReinforcedSectionWithConcreteCoverCorrector.MarkFacesFibers (
                        reinfSection,
                        sceneSections,
                        cssPresenter.AngleOrientRefSystem);
                else
                    IntegralLayerOfFacesPresenter.Present (reinfSection.ConcrSection, cssPresenter, sceneSections, true);
                }

            // Only the Bar tab with Dimension on produces the summed-dimension scene. Both tabs
            // draw corner dimensions only when RCDimIni is not None.
            if (actualTabName.Equals ("Bar"))
                {
                if (drawingSetup.Dimension)
                    {
                    if (mySetupPresenter.RCDimIni != DepictConcretePoint.None)
                        CornerDimPresenter.Present (reinfSection.ConcrSection, sceneSections, ReinfSectDimSetup.Create ().CornerDimOrigin, cssPresenter.AngleOrientRefSystem, mySetupPresenter);
                    // The out arguments are returned in the order top, bottom, right, left, which
                    // the grid assignments below depend on.
                    BarDimPresenter.Present (reinfSection, sceneSections, mySetupPresenter, cssPresenter.AngleOrientRefSystem, out sceneIntRbT, out sceneIntRbB, out sceneIntRbR, out sceneIntRbL);
                    // prevAlfa here is the Cross-Section test, or the Tendon test if geometric
                    // items were drawn.
                    sceneSumDimL = BarSumDimPresenter.Present (reinfSection, drawingSetup, prevAlfa, drawingSetup.ShowReinfObjDims);
                    }
                }
            else if (actualTabName.Equals ("Tendon"))
                {
                if (drawingSetup.Dimension)
                    {
                    if (mySetupPresenter.RCDimIni != DepictConcretePoint.None)
                        CornerDimPresenter.Present (reinfSection.ConcrSection, sceneSections, ReinfSectDimSetup.Create ().CornerDimOrigin, cssPresenter.AngleOrientRefSystem, mySetupPresenter);
                    TendonDimPresenter.Present (reinfSection, sceneSections, mySetupPresenter, cssPresenter.AngleOrientRefSystem, out sceneIntRbT, out sceneIntRbB, out sceneIntRbR, out sceneIntRbL);
                    }
                }
            #region Corner and concrete cover dimensioning
            if ((drawingSetup.DetailsToPresentOption & ReinfSectDrawingSetup.DetailsToPresent.DrawDimensions) != ReinfSectDrawingSetup.DetailsToPresent.None)
                {
                prevAlfa = typeTagObject.IsEqualTo ("Bar");
                // Sets prevAlfa to the Bar test. StirrupDetailsPresenter and BarDetailsPresenter
                // below also receive that value, because they do not reset it.
                DimensionsPresenter.Present (reinfSection, sceneSections, mySetupPresenter, drawingSetup, prevAlfa, drawingSetup.ShowReinfObjDims);
                }
            #endregion Corner and reinf cover dimensioning

            #region Details related to reinforcing objs
            if ((drawingSetup.DetailsToPresentOption & ReinfSectDrawingSetup.DetailsToPresent.DrawSpecificStirrupDetails) != ReinfSectDrawingSetup.DetailsToPresent.None)
                {
                StirrupDetailsPresenter.Present (
                  reinfSection,
                  sceneSections,
                  mySetupPresenter,
                  prevAlfa);
                }

            if ((drawingSetup.DetailsToPresentOption & ReinfSectDrawingSetup.DetailsToPresent.DrawMosaicRebarDetails) != ReinfSectDrawingSetup.DetailsToPresent.None)
                {
                prevAlfa = typeTagObject.IsEqualTo ("Bar");

                MosaicDetailsOfRebarPresenter.Present (
                  reinfSection,
                  sceneSections,
                  mySetupPresenter,
                  prevAlfa,
                  drawingSetup.ShowReinfObjDims);
                }

            if ((drawingSetup.DetailsToPresentOption & ReinfSectDrawingSetup.DetailsToPresent.DrawSpecificBarDetails) != ReinfSectDrawingSetup.DetailsToPresent.None)
                {
                BarDetailsPresenter.Present (
                  reinfSection,
                  sceneSections,
                  mySetupPresenter,
                  drawingSetup,
                  prevAlfa,
                  actualTabName.Equals ("Bar"));
                }

            if ((drawingSetup.DetailsToPresentOption & ReinfSectDrawingSetup.DetailsToPresent.DrawSpecificTendonDetails) != ReinfSectDrawingSetup.DetailsToPresent.None)
                {
                prevAlfa = typeTagObject.IsEqualTo ("Tendon");

                TendonDetailsPresenter.Present (
                  reinfSection,
                  sceneSections,
                  mySetupPresenter,
                  drawingSetup,
                  prevAlfa,
                  actualTabName.Equals ("Tendon"));
                }

            // The inner test repeats the Cross-Section check, so CoverMarkPresenter only ever
            // receives true.
            if (DrawCoverMark (reinfSection, drawingSetup))
                {
                prevAlfa = typeTagObject.IsEqualTo ("Cross-Section");
                if (prevAlfa)
                    CoverMarkPresenter.Present (reinfSection, sceneSections, prevAlfa, cssPresenter.AngleOrientRefSystem);
                }

            if (drawingSetup.ShowShPoint)
                {
                // The point is taken from the section's Reinforcement, while the rotation comes
                // from the shared cssPresenter.
                CshPointPresenter.Present (reinfSection, reinfSection.Reinforcement.ShPoint, sceneSections, cssPresenter.AngleOrientRefSystem);
                }

            if (drawingSetup.ShowFPoint)
                {
                prevAlfa = typeTagObject.IsEqualTo ("Cross-Section");
                MaterialPointPresenter.Present (reinfSection.ConcrSection, sceneSections, prevAlfa, drawingSetup.ShowReinfObjDims);
                }
            #endregion Details related to reinforcing objs
            #endregion Scenes 2D

            // The 4x3 grid has the top dimensions in row 0, left dimensions, section and right
            // dimensions in row 1, bottom dimensions in row 2 and the bar sum dimensions in row 3,
            // all in the middle column except the left and right cells. The other cells are never
            // assigned.
            var sceneArray = new SC2D.Scene2D[4, 3];
            sceneArray[0, 1] = sceneIntRbT;
            sceneArray[1, 0] = sceneIntRbL;
            sceneArray[1, 1] = sceneSections;
            sceneArray[1, 2] = sceneIntRbR;
            sceneArray[2, 1] = sceneIntRbB;
            sceneArray[3, 1] = sceneSumDimL;
            // The text size from ReinfSectScene sets the thickness value for the downward block
            // stacking.
            var thickness = ReinfSectScene.GetSizeText ();
            var sceneBlock = new SC2D.Scene2D ();
            sceneBlock.AddBlockInsertion (
              sceneArray,
              0d,
              new Point (),
              thickness,
              SC2D.Scene2D.BlockInsertStack.Orientation.Down);
            // A title with the section name is stacked north of the block only on the three
            // dimensioned tabs, with Dimension on and addReinfSectionName set. Otherwise the block
            // is inserted unchanged.
            if ((actualTabName.Equals ("Cross-Section") || actualTabName.Equals ("Bar") || actualTabName.Equals ("Tendon")) && drawingSetup.Dimension && addReinfSectionName)
                {
                var title = string.Format (CultureInfo.CurrentCulture, "Seção: {0}", reinfSection.Name);
                var set = SC2D.Scene2D.TextAlign.LEFT;
                var sceneTitle = new SC2D.Scene2D ();
                // The title's X is the left edge of the section drawing's rectangle, so the title
                // lines up with the section rather than with the side dimension scenes.
                var rectSections = sceneSections.GetRectangle ();
                sceneTitle.AddTextLine (title, -4.5e-3, new Point (rectSections.X, 0), 0, set, null, null);
                var texts = new List<SC2D.Scene2D> ();
                texts.Add (sceneBlock);
                texts.Add (sceneTitle);
                scene.AddBlockInsertion (texts, 0, new Point (), -0.003, SC2D.Scene2D.BlockInsertStack.Orientation.North);
                }
            else
                scene.AddInsertion (sceneBlock);
            }

        /// <summary>
        /// True only when ShowCoverMark is set, the shape type passes IsMSolid, the section is not
        /// empty, and the shape is neither Circle nor CircularRing. For example, a circular solid
        /// section with ShowCoverMark on gives false.
        /// </summary>
        static bool DrawCoverMark (IReinforcedSection reinfSection, ReinfSectDrawingSetup drawingSetup)
            => drawingSetup.ShowCoverMark && reinfSection.GetShapeType ().IsMSolid ()
              ? !reinfSection.IsEmpty && reinfSection.GetShapeType () != ShapeType.Circle && reinfSection.GetShapeType () != ShapeType.CircularRing
              : false;

        /// <summary>
        /// Copies dimensioning and contour-point display from the setup presenter. The drawing
        /// setup's width becomes both the dimensioning scale and the drawing width, and polygon
        /// dimensions are always drawn.
        /// </summary>
        static void CreateCrossSectionPresenterSetup (SetupPresenter mySetupPresenter, ReinfSectDrawingSetup drawingSetup)
          {
            cssPresenter = new CrossSectionPresenterSetup ();
            cssPresenter.Dimensioning =
              mySetupPresenter.Setup.Dimensioning;
            cssPresenter.ShowReinfContourPoints =
              mySetupPresenter.Setup.ShowReinfContourPoints;
            var widthOfDrawing = drawingSetup.WidOfCssDrawing;
            cssPresenter.Dimensioning.Scale = widthOfDrawing;
            cssPresenter.WidthOfDrawing = widthOfDrawing;
            cssPresenter.DrawDimensions = true;
            }

        static void PresentStirrups (
          IReinforcedSection reinfSection,
          SC2D.Scene2D scene,
          SetupPresenter mySetupPresenter,
          ReinfSectDrawingSetup drawingSetup,
          bool tagObject = true,
          object selObject = null
          )
            {
            // Converts the shared presenter's orientation from radians to degrees, for example π/2
            // gives 90. Without a cssPresenter, stirrups are inserted unrotated.
            var rotateAngle = cssPresenter != null
              ? cssPresenter.AngleOrientRefSystem * 180d / Math.PI
              : 0.0d;

            // Tapered sections use the tapered stress-strain colour. Otherwise the rebar fill
            // colour from a fresh ReinBarModSetup is used.
            var stirrupColor = taperedCss
              ? ReinfSectColorsSetup.StressStrainReinfColorTapered
              : ReinBarModSetup.Create ().FillColor;

            // The using block disposes the enumerator even if a presenter throws partway through
            // the stirrups.
            using (IEnumerator<IOneStirrup> eosti =
              reinfSection.Reinforcement.StirrupStore.GetEnumerator ())
                {
                while (eosti.MoveNext ())
                    {
                    var stirrup = eosti.Current;
                    var stirrupPresenter =
                      StirrupPresenter.Present (
                        reinfSection.Reinforcement,
                        stirrup,
                        stirrupColor,
                        tagObject);

                    // A stirrup whose presenter comes back null is skipped and adds nothing to the
                    // scene.
                    if (stirrupPresenter == null)
                        continue;
                    scene.AddInsertion (
                      stirrupPresenter,
                      1,
                      rotateAngle);
                    }
                }

            // Draw present selected stirrup
            if (selObject != null && selObject is IOneStirrup)
                {
                // The selected stirrup is drawn again after all the others, in a fixed highlight
                // colour when contours are shown or LightSteelBlue otherwise. The `is` test means
                // any other selected object type draws nothing extra.
                var selStirrupPresenter = StirrupPresenter.Present (
                  reinfSection.Reinforcement,
                  selObject as IOneStirrup,
                  drawingSetup.ShowReinfContour
                    ? Color.FromRgb (255, 210, 0)
                    : Colors.LightSteelBlue,
                  tagObject);

                if (selStirrupPresenter != null)
                    {
                    scene.AddInsertion (
                      selStirrupPresenter,
                      1,
                      rotateAngle);
                    }
                }
            }
        #endregion Private Methods

        #endregion Methods
        }
    }
