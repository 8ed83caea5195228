/*
 * Draws a flat, unrolled 2D picture of one system length into a WPF scene control. Its members are
 * laid end to end along one horizontal axis at each node's position along the system length, and
 * the chosen member is drawn in red. Nodes are numbered, short blue ticks mark other model members
 * that meet a node, and lateral-torsional restraint markers sit on each member's cross-section
 * outline. Stacked dimension chains show buckling and LTB segment values. FillPicture stores the
 * provider in a field, builds a new scene through UncoiledView, then hands it to the control and
 * zooms to fit; AddDim reads that field, so the field must be assigned before any drawing runs.
 */
using CI.ControlLibraryWpf;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Properties = GALVENO.UI.StructModel.Libraries.Properties;
using SceneDrw2D = CI.SceneDrw2D;
using IPart1D = GALVENO.StructModel.Structure.ISystemLengthPart;

namespace GALVENO.BrileRex
{
    /// <summary>
    /// Builds the unrolled buckling-length drawing; the class holds no state between calls except
    /// the provider of the most recent FillPicture call.
    /// </summary>
    public class BucklingLengthPicture
    {
        /// <summary>
        /// Set by FillPicture and read by AddDim to fetch buckling coefficients for each dimension
        /// segment.
        /// </summary>
        private ISystemLengthProvider systemLengthProvider;

        /// <summary>
        /// Replaces the whole content of the control with a newly built scene, so repeated calls do
        /// not pile up drawings.
        /// </summary>
        public void FillPicture(SceneControl2D sceneControl2D, IContainerStorage containerStorage, ISystemLengthProvider systemLengthProvider, ISystemLength1D sl, IMember1D member)
        {
            SceneDrw2D.Scene2D scene = new SceneDrw2D.Scene2D();
            // Must be assigned before UncoiledView, because the dimension chains drawn at its end
            // call into this provider.
            this.systemLengthProvider = systemLengthProvider;
            // Coordinate-axis symbol drawing is switched off for this picture.
            sceneControl2D.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.NoneCoordShape;
            IList<IMember1D> listmb = sl.Members1D;
            UncoiledView(scene, containerStorage, sl, listmb, member);
            // Passes the finished scene to the control's presenter, and ZoomAll afterwards fits
            // the view to everything that was drawn.
            sceneControl2D.PresenterScene.RewriteScene(scene, true);
            sceneControl2D.PresenterScene.ZoomAll();
        }

        /// <summary>
        /// Draws in a fixed order: member segments, node numbers and connector ticks first, then
        /// restraint markers per member, then the dimension chains stacked below the axis by their
        /// index.
        /// </summary>
        private void UncoiledView(SceneDrw2D.Scene2D scene, IContainerStorage containerStorage, ISystemLength1D sl, IList<IMember1D> listmb, IMember1D member)
        {
            //colors
            SceneDrw2D.Scene2D.Pen PenMember = new SceneDrw2D.Scene2D.Pen(System.Windows.Media.Colors.Black, -0.2*0.001);
            // Gives the ordinary members a dash-dot line, so only the selected member is drawn
            // solid and in red.
            PenMember.DashDot(-2.0 * 0.001, 0.5);
            SceneDrw2D.Scene2D.Pen PenDevisionLine = new SceneDrw2D.Scene2D.Pen(System.Windows.Media.Colors.Black, -0.2 * 0.001);
            SceneDrw2D.Scene2D.Pen PenSelectedMember = new SceneDrw2D.Scene2D.Pen(System.Windows.Media.Colors.Red, -0.4 * 0.001);
            SceneDrw2D.Scene2D.Brush BrushLtbRestrainsInsideBucklingLength = new SceneDrw2D.Scene2D.Brush(System.Windows.Media.Colors.White);
            SceneDrw2D.Scene2D.Brush BrushLtbRestrainsFrameOutsideBucklingLength = new SceneDrw2D.Scene2D.Brush(System.Windows.Media.Colors.Black);
            SceneDrw2D.Scene2D.Pen PenFlagOfParting = new SceneDrw2D.Scene2D.Pen(System.Windows.Media.Colors.Gray, -0.2 * 0.001).Dot(-0.2 * 0.001);
            SceneDrw2D.Scene2D.Brush BrushLight = new SceneDrw2D.Scene2D.Brush(System.Windows.Media.Colors.LightYellow);
            //--
            int lencrcs = sl.Parts.Count;

            int i = 0;
            // Offset handed to every AddText call in this method, so all node numbers share the
            // same placement relative to their point.
            var yP = -3.0 * 0.001;


            // Collects the distinct member ids that occur in the system length; DrawConnectedBeams
            // uses it so that only members outside the chain get connector ticks. A member
            // spanning several parts is added once, because TryGetValue guards the Add.
            IDictionary<int, bool> memberList = new Dictionary<int, bool>();
            for (i = 0; i < sl.Parts.Count; i++)
            {

                bool exNr = false;
                if (!memberList.TryGetValue(sl.Parts[i].Member.Id, out exNr))
                {
                    memberList.Add(sl.Parts[i].Member.Id, true);
                }
            }

            {
                // Part i is taken to span node i to node i+1, so sl.Parts must have at least
                // Nodes.Count - 1 entries.
                for (i = 0; i < sl.Nodes.Count - 1; i++)
                {
                    double x1 = sl.Nodes[i].PositionOnSystemLength;
                    double x2 = sl.Nodes[i + 1].PositionOnSystemLength;
                    Point p1 = new Point(x1, 0);
                    Point p2 = new Point(x2, 0);
                    // The member passed to FillPicture is picked out by id, and every part
                    // belonging to it is drawn with the red pen.
                    if (member.Id == sl.Parts[i].Member.Id)
                    {
                        scene.AddLineMarked(p1, p2, SceneDrw2D.Scene2D.CommonShape.None, SceneDrw2D.Scene2D.CommonShape.None, 5.0 * 0.001, PenSelectedMember, null);
                    }
                    else
                    {
                        scene.AddLineMarked(p1, p2, SceneDrw2D.Scene2D.CommonShape.None, SceneDrw2D.Scene2D.CommonShape.None, 5.0 * 0.001, PenMember, null);
                    }

                    // Node labels are 1-based: the node at index 0 is shown as "1".
                    scene.AddText((i + 1).ToString(), yP, p1, 0, SceneDrw2D.Scene2D.TextAlign.BaseLine, null, null);
                    DrawConnectedBeams(scene, containerStorage, sl, i, memberList);
                }


                // The loop stops one node short, so the last node gets its number and connector
                // ticks here.
                double xLast = sl.Nodes[(sl.Nodes.Count) - 1].PositionOnSystemLength;
                Point pLast = new Point(xLast, 0);
                scene.AddText((sl.Nodes.Count).ToString(), yP, pLast, 0, SceneDrw2D.Scene2D.TextAlign.BaseLine, null, null);
                DrawConnectedBeams(scene, containerStorage, sl, sl.Nodes.Count - 1, memberList);
            }
            i = 0;
            // For each member, finds where its outline starts on the system length and in which
            // direction, then draws its LTB restraints over that outline.
            for (i = 0; i < sl.Members1D.Count; i++)
            {
                IMember1D member1D = sl.Members1D[i];
                double memberLength = GeomOperation.GetLength(member1D.Geometry);

                double xStart = 0.0;
                double directionK = 1;
                ;
                // Uses the first part that belongs to this member. A forward member starts at that
                // part's begin node, with directionK staying 1.
                for (int j = 0; j < sl.Parts.Count; j++)
                {

                    if (member1D.Id == sl.Parts[j].Member.Id)
                    {
                        var beginNode = sl.Parts[j].BeginNode;
                        xStart = sl.Parts[j].BeginNode.PositionOnSystemLength;
                        // When the member runs backwards along the chain, the inner loop moves j
                        // to the last of the consecutive parts of this member. xStart becomes that
                        // part's end node and directionK = -1 mirrors the restraint positions.
                        // Example: a 4 m member reversed over system positions 2 to 6 starts at 6,
                        // and a restraint 1 m from the member's start lands at 6 - 1 = 5.
                        if (sl.Parts[j].BeginPosOnBeam > sl.Parts[j].EndPosOnBeam)
                        {
                            directionK = -1;
                            for (int q = j; q < sl.Parts.Count; q++)
                            {
                                if (member1D.Id != sl.Parts[q].Member.Id)
                                {
                                    break;
                                }
                                j = q;
                            }
                            xStart = sl.Parts[j].EndNode.PositionOnSystemLength;
                        }
                        break;
                    }
                }

                // The outline's height comes from the union of all component outlines of the first
                // element's begin cross-section.
                ICrossSection cs = member1D.Elements1D[0].CrossSectionBegin;
                Rect bounds = new Rect();
                foreach (ICssComponent item in cs.Components.Items)
                {
                    bounds.Union(item.Geometry.Outline.Bounds);
                }
                // The outline spans the member's geometric length along x from xStart, and the
                // cross-section's vertical extent along y.
                Rect BeamOutline = new Rect(xStart, bounds.TopLeft.Y, memberLength, bounds.Height);
                // Restraints are read only from members that also implement IMemberAttributes;
                // others get no markers.
                if (member1D is IMemberAttributes memberAttributes)
                {
                    foreach (ILTBRestraintPoint obj in memberAttributes.GetAttributesOfType<ILTBRestraintPoint>())
                    {
                        DrawLTBRestrain(obj, BeamOutline, scene, directionK);
                    }
                    foreach (ILTBRestraintLine obj in memberAttributes.GetAttributesOfType<ILTBRestraintLine>())
                    {
                        DrawLTBRestrain(obj, BeamOutline, scene, directionK);
                    }
                }

            }

            {
                // After the loop i equals sl.Members1D.Count, so this labels the node at that
                // index as Count + 1 and draws its connector ticks again. It needs sl.Nodes to
                // hold more entries than there are members.
                int ind = i;
                double xLast = sl.Nodes[ind].PositionOnSystemLength;
                Point pLast = new Point(xLast, 0);
                scene.AddText((i + 1).ToString(), yP, pLast, 0, SceneDrw2D.Scene2D.TextAlign.BaseLine, null, null);
                DrawConnectedBeams(scene, containerStorage, sl, ind, memberList);
            }
            // The chains are stacked by index: 1 is the segment-length chain, then YY, then ZZ
            // unless ZZ shares the LTB system, then the upper and the bottom LTB side. This gives
            // four or five chains.
            int dimCount = 1;
            AddDimFirst(scene, sl, dimCount);
            dimCount++;

            AddDim(containerStorage, scene, sl, BucklingDirection.YY, dimCount);

            if (!sl.UseTheSameBucklingSystemForZZandYZasLTB)
            {
                dimCount++;
                AddDim(containerStorage, scene, sl, BucklingDirection.ZZ, dimCount);
            }
            dimCount++;
            AddDim(containerStorage, scene, sl, BucklingDirection.LTBUpperSide, dimCount);

            dimCount++;
            AddDim(containerStorage, scene, sl, BucklingDirection.LTBBottomSide, dimCount);
        }

        /// <summary>
        /// Draws a blue tick at node i for every model member outside the system length whose
        /// element starts or ends at that node: downward for an element start, upward for an
        /// element end, and both if an element does both.
        /// </summary>
        private void DrawConnectedBeams(SceneDrw2D.Scene2D scene, IContainerStorage containerStorage, ISystemLength1D sl, int i, IDictionary<int, bool> memberList)
        {

            // The tick length is a twentieth of the last node's position, so it scales with the
            // drawing; a 6 m chain gives 0.3 m ticks.
            double dimSmall = sl.Nodes[(sl.Nodes.Count) - 1].PositionOnSystemLength / 20;

            int idNode = sl.Nodes[i].IdNode;
            int idMember = 0;
            // idMember and idMember2 are the members of the parts before and after this node. An
            // id of 0 means there is no such part: the first node has no part before it, and when
            // i >= Parts.Count - 1 none is set after it.
            if (i == 0)
            {
                idMember = 0;
            }
            else
            {
                idMember = sl.Parts[i - 1].Member.Id;
            }
            int idMember2 = 0;
            if (i < sl.Parts.Count - 1)
            {
                idMember2 = sl.Parts[i].Member.Id;
            }

            IContainer<CI.Geometry3D.GeometryModel.INode> conNode = containerStorage.GetContainer<CI.Geometry3D.GeometryModel.INode>();
            CI.Geometry3D.GeometryModel.INode oldNode;
            var pen = new SceneDrw2D.Scene2D.Pen(System.Windows.Media.Colors.Blue, -0.005*0.1);
            // The node is looked up by id in the model's node container; if it is not there, no
            // ticks are drawn for this node.
            conNode.GetElements().TryGetValue(idNode, out oldNode);
            if(oldNode == null)
            {
                return;
            }
            IContainer<IMember1D> mConteiner = containerStorage.GetContainer<IMember1D>();
            foreach (var obj in mConteiner.GetElements())
            {
                if (idMember != obj.Value.Id && idMember2 != obj.Value.Id)
                {
                    IMember1D bmm = obj.Value;

                    bool H;
                    // Members that appear anywhere in the system length are skipped, so only
                    // members that really branch off get ticks.
                    if (!memberList.TryGetValue(obj.Value.Id, out H))
                    {

                        for (int j = 0; j < bmm.Elements1D.Count; j++)
                        {
                            var member = bmm.Elements1D[j];
                            double l = GeomOperation.GetLength(member.LineSegment);

                            // The match compares the node's base point with the element's end
                            // points through Equals, so a tick appears only where they compare
                            // equal.
                            if (oldNode.BasePoint.Equals(member.LineSegment.StartPoint))
                            {
                                Point p1 = new Point(sl.Nodes[i].PositionOnSystemLength, 0);
                                Point p2 = new Point(sl.Nodes[i].PositionOnSystemLength, -1 * dimSmall);
                                scene.AddLine(p1, p2, pen, null);
                            }
                            if (oldNode.BasePoint.Equals(member.LineSegment.EndPoint))
                            {
                                Point p1 = new Point(sl.Nodes[i].PositionOnSystemLength, 0);
                                Point p2 = new Point(sl.Nodes[i].PositionOnSystemLength, 1 * dimSmall);
                                scene.AddLine(p1, p2, pen, null);
                            }
                        }
                    }

                }
            }
        }



        /// <summary>
        /// Builds one dimension chain for direction dir. A new segment closes at every part end
        /// node that is restrained in dir, and each segment is labelled with the buckling
        /// coefficient and system length taken at the middle of its first part.
        /// </summary>
        private void AddDim(IContainerStorage containerStorage, SceneDrw2D.Scene2D scene, ISystemLength1D sl, BucklingDirection dir, int inxDim)
        {
            int lencrcs = sl.Nodes.Count;

            double xLast = sl.Nodes[(sl.Nodes.Count) - 1].PositionOnSystemLength;
            double dimSmall = xLast / 20;
            double dimBig = xLast / 30;
            // Worked example for a chain whose last node is at 6 m: dimSmall = 0.3 and dimBig =
            // 0.2. inxDim 2 gives an offset of 0.5 and a line at y = -0.067 - 1.0, and inxDim 3
            // gives 0.7 and y = -1.467. Each chain therefore sits 2 * dimBig lower than the
            // previous one.
            double offsetDimChain = dimSmall + dimBig * (inxDim - 1);


            List<PointBL> points = new List<PointBL>();
            // A default PointBL with X = 0 opens the chain, so the first segment always starts at
            // system position 0.
            points.Add(new PointBL());
            int j = 0;
            int beginPartIndex = 0;
            for (j = 0; j < sl.Parts.Count; j++)
            {
                IPart1D part = sl.Parts[j];
                double x = part.EndNode.PositionOnSystemLength;

                // Closes the segment that started at beginPartIndex. With nodes at 0, 2, 4 and 6
                // and restraints at 4 and 6, the points come out as 0, 4 and 6: one segment covers
                // parts 0 to 1 and the next covers part 2. Parts after the last restrained node
                // get no segment.
                if (Check(part.EndNode.Restraining, dir))
                {
                    double kk = 0.0;
                    double kk2 = 0.0;
                    double sysL = 0.0;
                    bool restrains = false;
                    // Coefficients are asked for only at the midpoint of the segment's first part,
                    // and that result is used for the whole segment.
                    IBucklingCoefficients coeff = systemLengthProvider.GetBuckling(sl.Parts[beginPartIndex].Member, sl.Parts[beginPartIndex].MidlePosition);
                    CoeffKK(containerStorage, sl, beginPartIndex, j, coeff, dir, out kk, out kk2, out sysL, out restrains);

                    PointBL p = new PointBL();
                    p.X = x;
                    p.Y = sysL;
                    p.kk = kk;
                    p.kw = kk2;
                    p.Restrains = restrains;
                    points.Add(p);
                    beginPartIndex = j + 1;
                }
            }


            double yP = -3.0 * 0.001;

            System.Windows.Data.IValueConverter converter1 = new CI.Common.UnitConverters.GLConverter();
            System.Windows.Data.IValueConverter converter2 = new CI.Common.UnitConverters.CoeffConverter();
            CI.SceneDrw2D.Scene2D.DimPattern dp = new CI.SceneDrw2D.Scene2D.DimPattern(SceneDrw2D.Scene2D.Pen.Default, SceneDrw2D.Scene2D.FontPattern.Default);
            dp.Symbol = CI.SceneDrw2D.Scene2D.DimLinearShape.Tick;

            // With no restrained end node, only the opening point exists, so no dimension lines
            // are drawn. The title below is still placed, at x = 0.
            if (points.Count > 1)
            {
                Point startDimLine = new Point();
                Point endDimLine = new Point();

                double dimParametr = dimBig;
                for (j = 0; j < points.Count - 1; j++)
                {
                    startDimLine.X = points[j].X;
                    startDimLine.Y = -1.0 * (dimBig) / 3 - offsetDimChain - offsetDimChain;

                    endDimLine.X = points[j + 1].X;
                    endDimLine.Y = -1.0 * (dimBig) / 3 - offsetDimChain - offsetDimChain;

                    var dimLinear = (SceneDrw2D.Scene2D.DimLinear)scene.AddDimGeneral(startDimLine, endDimLine, dimParametr, yP, SceneDrw2D.Scene2D.DimAlign.Default, dp, null);
                    // The dimension's own value display is switched off, and the text comes only
                    // from the Prefix set below.
                    dimLinear.PresentValue = false;

                    string coeff1 = (string)converter1.Convert(points[j + 1].Y, typeof(double), null, null);
                    string coeff2 = (string)converter2.Convert(points[j + 1].kk, typeof(double), null, null);

                    string coeff22 = (string)converter1.Convert(points[j + 1].kk * points[j + 1].Y, typeof(double), null, null);
                    string coeff3 = (string)converter2.Convert(points[j + 1].kw, typeof(double), null, null);

                    if (dir == BucklingDirection.LTBBottomSide || dir == BucklingDirection.LTBUpperSide)
                    {
                        // LTB chains show the two coefficients. The other directions show the
                        // product first, e.g. kk = 0.7 and L = 4 give the product 2.8, the
                        // coefficient 0.7 and the length 4, each formatted by its converter.
                        dimLinear.Prefix = "kz =" + coeff2 + ", kw = " + coeff3;
                    }
                    else
                    {
                        dimLinear.Prefix = coeff22 + "=" + coeff2 + "*" + coeff1;
                    }
                    // When the segment has LTB restraints inside its buckling length, the
                    // coefficient text is replaced entirely by that resource message.
                    if (points[j + 1].Restrains)
                    {
                        dimLinear.Prefix = Properties.Resources.DimLineLTBRestrainsInside;
                    }
                }

            }
            // The direction title sits under the end of the chain, one dimBig below its dimension
            // line offset.
            Point endText = new Point(points[points.Count - 1].X, -2.0 * offsetDimChain - dimBig);
            string name1 = " ";
            string name2 = string.Empty;
            string name3 = string.Empty;

            // name1 starts as a single space, so the title reads as " yy", " zz" and so on. Only
            // name1 is drawn; the column names are filled but not used here.
            GetName(dir, ref name1, ref name2, ref name3);
            scene.AddText(name1, yP * 1, endText, 0, SceneDrw2D.Scene2D.TextAlign.Center, null, null);
        }

        /// <summary>
        /// Draws the top chain of plain segment lengths between consecutive nodes, each marked with
        /// the id of the member of its part. Its offset is dimBig * inxDim, without the dimSmall
        /// that AddDim adds.
        /// </summary>
        private void AddDimFirst(SceneDrw2D.Scene2D scene, ISystemLength1D sl, int inxDim)
        {
            int lencrcs = sl.Nodes.Count;
            double xLast = sl.Nodes[(sl.Nodes.Count) - 1].PositionOnSystemLength;
            double dimBig = xLast / 30;
            double offsetDimChain = dimBig * (inxDim);
            List<Point> points = new System.Collections.Generic.List<Point>();
            // The chain starts at x = 0 rather than at the first node's position; node 0 is then
            // skipped by starting the loop at j + 1.
            Point p00 = new Point(0, 0);
            points.Add(p00);
            for (int j = 0; j < sl.Nodes.Count - 1; j++)
            {
                double x2 = sl.Nodes[j + 1].PositionOnSystemLength;
                Point p2 = new Point(x2, 0);
                points.Add(p2);
            }
            double yP = -3.0 * 0.001;

            System.Windows.Data.IValueConverter converter1 = new CI.Common.UnitConverters.GLConverter();
            CI.SceneDrw2D.Scene2D.DimPattern dp = new CI.SceneDrw2D.Scene2D.DimPattern(SceneDrw2D.Scene2D.Pen.Default, SceneDrw2D.Scene2D.FontPattern.Default);
            dp.Symbol = CI.SceneDrw2D.Scene2D.DimLinearShape.Tick;

            if (points.Count > 1)
            {
                Point[] pts = new Point[points.Count];
                double dimParametr = dimBig;
                for (int j = 0; j < points.Count - 1; j++)
                {

                    Point startDimLine = new Point();
                    startDimLine.X = points[j].X;
                    startDimLine.Y = -1.0 * (dimBig) / 3 - offsetDimChain - offsetDimChain;

                    Point endDimLine = new Point();
                    endDimLine.X = points[j + 1].X;
                    endDimLine.Y = -1.0 * (dimBig) / 3 - offsetDimChain - offsetDimChain;

                    var dimLinear = (SceneDrw2D.Scene2D.DimLinear)scene.AddDimGeneral(startDimLine, endDimLine, dimParametr, yP, SceneDrw2D.Scene2D.DimAlign.Default, dp, null);
                    dimLinear.PresentValue = false;

                    // The label is the segment length followed by "/M" and the member id, so
                    // sl.Parts must have at least Nodes.Count - 1 entries.
                    string coeff1 = (string)converter1.Convert(endDimLine.X - startDimLine.X, typeof(double), null, null);

                    string member = "M" + sl.Parts[j].Member.Id.ToString();

                    dimLinear.Prefix = coeff1 + "/" + member;
                }
            }
        }

        /// <summary>
        /// Picks the coefficient, the second coefficient and the system length for one direction
        /// from bucklingCoefficients. Any direction without a case, such as Mcr, returns 1, 1, 1
        /// and false. Only the two LTB side cases also work out restrains.
        /// </summary>
        private void CoeffKK(IContainerStorage containerStorage, ISystemLength1D sl, int beginPartIndex, int endPartIndex, IBucklingCoefficients bucklingCoefficients, BucklingDirection dir, out double kk, out double kk2, out double sysL, out bool restrains)
        {
            kk = 1;
            kk2 = 1;
            sysL = 1;
            restrains = false;
            switch (dir)
            {
                case BucklingDirection.YY:
                    kk = bucklingCoefficients.Kyy;
                    sysL = bucklingCoefficients.act_L0Y;
                    break;
                case BucklingDirection.ZZ:
                    kk = bucklingCoefficients.Kzz;
                    sysL = bucklingCoefficients.act_L0Z;
                    break;
                case BucklingDirection.YZ:
                    kk = bucklingCoefficients.Kyz;
                    sysL = bucklingCoefficients.act_L0YZ;
                    break;
                case BucklingDirection.LTB:
                    kk = bucklingCoefficients.Kz_ltb;
                    kk2 = bucklingCoefficients.Kw;
                    sysL = bucklingCoefficients.act_L0LTB;
                    break;
                case BucklingDirection.LTBBottomSide:
                    kk = bucklingCoefficients.KzzBottomSide;
                    kk2 = bucklingCoefficients.KwBottomSide;
                    sysL = bucklingCoefficients.Act_L0LTBBottomSide;

                    // Collects each distinct member of parts beginPartIndex to endPartIndex, both
                    // inclusive, so the restraint check covers every member of the segment once.
                    var cons = new List<IMember1D>();
                    for (int j = beginPartIndex; j < endPartIndex + 1; j++)
                    {
                        if (!cons.Contains(sl.Parts[j].Member))
                            cons.Add(sl.Parts[j].Member);
                    }
                    // The checked range runs from the begin position on the first part's beam to
                    // the end position on the last part's beam.
                    restrains = SystemLengthHelper.CheckLTBRestrainsInsideBucklingLength(containerStorage, dir, cons, sl.Parts[beginPartIndex].BeginPosOnBeam, sl.Parts[endPartIndex].EndPosOnBeam, bucklingCoefficients.Act_L0LTBBottomSide);
                    break;
                case BucklingDirection.LTBUpperSide:
                    kk = bucklingCoefficients.KzzUpperSide;
                    kk2 = bucklingCoefficients.KwUpperSide;
                    sysL = bucklingCoefficients.Act_L0LTBUpperSide;
                    var consUp = new List<IMember1D>();
                    for (int j = beginPartIndex; j < endPartIndex + 1; j++)
                    {
                        if (!consUp.Contains(sl.Parts[j].Member))
                            consUp.Add(sl.Parts[j].Member);
                    }
                    restrains = SystemLengthHelper.CheckLTBRestrainsInsideBucklingLength(containerStorage, dir, consUp, sl.Parts[beginPartIndex].BeginPosOnBeam, sl.Parts[endPartIndex].EndPosOnBeam, bucklingCoefficients.Act_L0LTBUpperSide);
                    break;
                case BucklingDirection.DefYY:
                    sysL = bucklingCoefficients.DefYY;
                    break;
                case BucklingDirection.DefZZ:
                    sysL = bucklingCoefficients.DefZZ;
                    break;
            }
        }



        /// <summary>
        /// Appends a direction suffix to name and sets column captions. Length-type directions use
        /// the coefficient and length captions, and LTB directions use length and "Mcr". The
        /// deformation cases set no captions and leave col1 and col2 unchanged.
        /// </summary>
        private void GetName(BucklingDirection dir, ref string name, ref string col1, ref string col2)
        {
            switch (dir)
            {
                case BucklingDirection.YY:
                    name = name + "yy";
                    col1 = Properties.Resources.Coeff;
                    col2 = Properties.Resources.Length;
                    break;
                case BucklingDirection.ZZ:
                    name = name + "zz";
                    col1 = Properties.Resources.Coeff;
                    col2 = Properties.Resources.Length;
                    break;
                case BucklingDirection.YZ:
                    name = name + "yz";
                    col1 = Properties.Resources.Coeff;
                    col2 = Properties.Resources.Length;
                    break;
                case BucklingDirection.LTB:
                    name = name + "ltb";
                    col1 = Properties.Resources.Length;
                    col2 = "Mcr";
                    break;
                case BucklingDirection.LTBBottomSide:
                    name = name + Properties.Resources.DimensionLineTitleLTBBottom;
                    col1 = Properties.Resources.Length;
                    col2 = "Mcr";
                    break;
                case BucklingDirection.LTBUpperSide:
                    name = name + Properties.Resources.DimensionLineTitleLTBUpper;
                    col1 = Properties.Resources.Length;
                    col2 = "Mcr";
                    break;
                case BucklingDirection.DefYY:
                    name = name + Properties.Resources.Defy;
                    break;
                case BucklingDirection.DefZZ:
                    name = name + Properties.Resources.Defz;
                    break;

            }
        }

        /// <summary>
        /// Returns the restraint flag that belongs to the given direction. Any direction not listed
        /// returns true, so in AddDim every part end node would close a segment.
        /// </summary>
        private bool Check(INodalRestraining nodalRestraining, BucklingDirection DirectionAct)
        {
            bool check = true;
            if (DirectionAct == BucklingDirection.YY)
            {
                return nodalRestraining.YY;
            }
            if (DirectionAct == BucklingDirection.ZZ)
            {
                return nodalRestraining.ZZ;
            }
            if (DirectionAct == BucklingDirection.YZ)
            {
                return nodalRestraining.YZ;
            }
            if (DirectionAct == BucklingDirection.LTB)
            {
                return nodalRestraining.Ltb;
            }
            if (DirectionAct == BucklingDirection.LTBBottomSide)
            {
                return nodalRestraining.LtbBottomSide;
            }
            if (DirectionAct == BucklingDirection.LTBUpperSide)
            {
                return nodalRestraining.LtbUpperSide;
            }
            if (DirectionAct == BucklingDirection.DefYY)
            {
                return nodalRestraining.DefYY;
            }
            if (DirectionAct == BucklingDirection.DefZZ)
            {
                return nodalRestraining.DefZZ;
            }
            if (DirectionAct == BucklingDirection.Mcr)
            {
                return nodalRestraining.Mcr;
            }
            return check;
        }

        /// <summary>
        /// xScale is the member direction (1 or -1) from UncoiledView. It mirrors the marker
        /// positions about the outline's left x, which is xStart, so reversed members place their
        /// markers leftwards from their far end.
        /// </summary>
        private void DrawLTBRestrain(IModelItem model, Rect beamOutline, SceneDrw2D.Scene2D scene, double xScale)
        {
            double beamLength = beamOutline.Width;
            if (model is ILTBRestraintPoint)
            {
                ILTBRestraintPoint point = model as ILTBRestraintPoint;
                // Repeated point restraints are drawn as one selectable block of markers. Without
                // at least two repeats and a distance above 1e-05, a single marker goes directly
                // into the main scene.
                if (point.RestraintType == LTBRestraintType.Multiple && point.RepeatN > 1 && point.Distance > 1e-05)
                {
                    SceneDrw2D.Scene2D subScene = new SceneDrw2D.Scene2D();
                    ILTBRestraintPoint multipleLTBPoint = model as ILTBRestraintPoint;
                    // Positions are handled as fractions of the outline width and turned back into
                    // lengths when drawn. Example: a 4 m beam, start 0.5 m, distance 1 m, RepeatN
                    // 3 gives fractions 0.125, 0.375 and 0.625, which are markers at 0.5, 1.5 and
                    // 2.5 m.
                    double startRelative = multipleLTBPoint.Point.AbsolutePositionFromStart / beamLength;
                    double endRelative = 1;
                    // A distributed restraint repeats up to the end of the beam. Otherwise the end
                    // is the position of the RepeatN-th marker, capped at the beam end.
                    if (multipleLTBPoint.IsDistributed)
                    {
                        endRelative = 1.0;
                    }
                    else
                    {
                        endRelative = startRelative + multipleLTBPoint.Distance / beamLength * (multipleLTBPoint.RepeatN - 1);
                        endRelative = Math.Min(endRelative, 1.0);
                    }
                    double step = multipleLTBPoint.Distance / beamLength;
                    double pos = startRelative;
                    while (pos.IsLesserOrEqual(endRelative))
                    {
                        this.DrawLTBPoint(subScene, xScale * pos * beamLength, multipleLTBPoint.RestraintOrientation, beamOutline, multipleLTBPoint);
                        pos += step;
                    }
                    // The block carries the restraint object and a fixed scene name. It is not
                    // atomized and is selectable, so the restraint can be picked as one item.
                    var subSceneItem = scene.AddBlockInsert(subScene, 1, 0, new Point(0, 0), null, multipleLTBPoint, LtbRestrainsSceneNameConstant.LtbRestraintsItem);
                    ((SceneDrw2D.Scene2D.BlockInsert)subSceneItem).Atomized = false;
                    subSceneItem.Selectable = true;
                }
                else
                    this.DrawLTBPoint(scene, xScale * point.Point.AbsolutePositionFromStart, point.RestraintOrientation, beamOutline, point);
            }
            // Line restraints are always drawn as a block, from the begin point up to the end
            // point in steps of Spacing. A last marker is placed only if a step lands on or before
            // the end.
            if (model is ILTBRestraintLine)
            {
                SceneDrw2D.Scene2D subScene = new SceneDrw2D.Scene2D();
                ILTBRestraintLine lineRestraint = model as ILTBRestraintLine;
                double startRelative = lineRestraint.BeginPoint.AbsolutePositionFromStart / beamLength;
                double endRelative = lineRestraint.EndPoint.AbsolutePositionFromStart / beamLength;
                // A zero or negative spacing draws only the first marker.
                double repeatDistance = lineRestraint.Spacing / beamLength;
                double pos = startRelative;
                while (pos.IsLesserOrEqual(endRelative))
                {
                    this.DrawLTBPoint(subScene, xScale * pos * beamLength, lineRestraint.RestraintOrientation, beamOutline, lineRestraint);
                    if (!(repeatDistance > 0))
                    {
                        break;
                    }
                    pos += repeatDistance;
                }
                var subSceneItem = scene.AddBlockInsert(subScene, 1, 0, new Point(0, 0), null, lineRestraint, LtbRestrainsSceneNameConstant.LtbRestraintsItem);
                ((SceneDrw2D.Scene2D.BlockInsert)subSceneItem).Atomized = false;
                subSceneItem.Selectable = true;
            }
        }

        /// <summary>
        /// Places green circles on the top edge, the bottom edge or both edges of the outline, at
        /// position from its left x. Orientations other than these three draw nothing. Each circle
        /// carries tag for selection.
        /// </summary>
        private void DrawLTBPoint(SceneDrw2D.Scene2D scene, double position, LTBRestraintOrientation lTBRestraintOrientation, Rect beamOutline, object tag)
        {
            double x = 0;
            double y = 0;

            switch (lTBRestraintOrientation)
            {
                case LTBRestraintOrientation.Bottom:
                    // In WPF Rect terms Bottom is Y + Height and Top is Y, so the two markers sit
                    // on opposite faces of the cross-section outline.
                    y = beamOutline.Bottom;
                    x = beamOutline.BottomLeft.X + position;
                    scene.AddCircle(new Point(x, y), -1 * 0.001, new SceneDrw2D.Scene2D.Brush(System.Windows.Media.Colors.Green), tag).Selectable = true;
                    break;
                case LTBRestraintOrientation.Top:
                    y = beamOutline.Top;
                    x = beamOutline.BottomLeft.X + position;
                    scene.AddCircle(new Point(x, y), -1 * 0.001, new SceneDrw2D.Scene2D.Brush(System.Windows.Media.Colors.Green), tag).Selectable = true;
                    break;
                case LTBRestraintOrientation.TopBottom:
                    y = beamOutline.Bottom;
                    x = beamOutline.BottomLeft.X + position;
                    scene.AddCircle(new Point(x, y), -1 * 0.001, new SceneDrw2D.Scene2D.Brush(System.Windows.Media.Colors.Green), tag).Selectable = true;
                    y = beamOutline.Top;
                    x = beamOutline.BottomLeft.X + position;
                    scene.AddCircle(new Point(x, y), -1 * 0.001, new SceneDrw2D.Scene2D.Brush(System.Windows.Media.Colors.Green), tag).Selectable = true;
                    break;
            }
        }

        /// <summary>
        /// One breakpoint of a dimension chain. X is the end position on the system length, Y the
        /// system length, and kk and kw the coefficients. Restrains tells whether LTB restraints
        /// fall inside the segment that ends here.
        /// </summary>
        struct PointBL
        {
            public double X;
            public double Y;
            public double kk;
            public double kw;
            public bool Restrains;
        }
    }
}
