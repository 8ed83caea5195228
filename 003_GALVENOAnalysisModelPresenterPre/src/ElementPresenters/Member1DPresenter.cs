/*
 * Supplies the data that a polyline draw strategy needs to draw one structural 1D member in 3D.
 * This covers the member line, deformed or not, per-element eccentricities, rotations and
 * cross-sections, colours and FEM node and element labels. PrepareDrawEntity first refreshes
 * highlight and selection from the view settings, then gets the BasicOutline strategy and lets it
 * read this object back. Node positions and labels come from the analysis model's maps from
 * structural elements to FEM elements and from FEM node Ids to points. Setup drives colours and
 * highlighting. analysisSetup drives deformation and label display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.GraphicModel.Strategy.PolylineStrategy;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.RegionStrategy;
using CI.Geometry3D;
using GALVENO.PresentationStrategy;
using GALVENO.Utility;
using GALVENO.PresenterSetup.Presenter3D;
using GALVENO.Presenter;
using CI.Geometry;
using GALVENO.StructModel;
using GALVENO.StructModel.Collections;
using AnalysisModel;
using Colors = System.Windows.Media.Color;
using GALVENO.Results.ElementToLine;
using GALVENO.Results.DxDyValueNode;
using GALVENO.PresenterSetup.Settings;
using GALVENO.Results;
using GALVENO.Results.FemMesh;
using GALVENO.StructModel.Structure;
using GALVENO.Services.Setup;
using System.Windows.Media;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.AnalysisModelPresenter.Presenter3D.ElementPresenters
{
	public class Member1DPresenter : IPresenter, IPolylineDrawStrategyData
	{
		private IContainerStorage contStorage;
        private StructuralModelPresenterSetup Setup;
		private Element2DPresenterSetup analysisSetup;
		private IAnalysisModel analysisModel;
        bool IsHighLighted;

		/// <summary>
		/// Sets only the member. Setup, analysisSetup and analysisModel stay null, and
		/// PrepareDrawEntity and the label members read them.
		/// </summary>
		internal Member1DPresenter(IMember1D beam) 
		{
			Member = beam;
		}

		internal Member1DPresenter(IMember1D beam, IContainerStorage contStorage, StructuralModelPresenterSetup setup, IAnalysisModel analysisModel, Element2DPresenterSetup analysisSetup)
		{
			Member = beam;
			this.contStorage = contStorage;
            this.Setup = setup;
			this.analysisSetup = analysisSetup;
			this.analysisModel = analysisModel;
		}

    	#region IDrawStrategyData Members
		/// <summary>
		/// Same palette rule as the cross-section component colour: highlight or normal foreground
		/// entry, or opaque black without a palette.
		/// </summary>
		public Colors Color
		{
			get
            {
				if (Setup.PaletteSettings != null)
				{
					if (IsHighLighted == true)
						return Setup.PaletteSettings.PaletteItems.Find(item => item.PaletteSettingItem == 
					PaletteSettingItem.HighlightForeground).Color;
                   return Setup.PaletteSettings.PaletteItems.Find(item => item.PaletteSettingItem == 
					PaletteSettingItem.Foreground).Color;
                }
				return Colors.FromArgb((byte)255, (byte)0, (byte)0, (byte)0);
            }
		}

		public Enum TypeStrategy
		{
			get { return this.GetPolylineStrategy(); }
		}

		public string FontFamilyName
		{
			get { return "Tahoma"; }
		}

		public float FontSize
		{
			get { return 8.25f; }
		}

		public string Label
		{
            get
            {
                return string.Empty;
            }
        }

		public bool FillLabelBackGround
		{
			get { return this.analysisSetup.FillLabelBackGround; }
		}

		public Colors LabelColor { get { return Colors.FromArgb((byte)255, (byte)0, (byte)0, (byte)0); } }
		public Colors LabelBackgroundColor { get { return Colors.FromArgb((byte)255, (byte)220, (byte)220, (byte)220); } }

		#endregion IDrawStrategyData Members

		#region IPolylineDrawStrategyData

		public int UniqueID
		{
            get { return (Member.GetType().GetHashCode() + Member.Id); }
		}

		public bool IsSelected { get; set; }

		/// <summary>
		/// Always returns a list of one polyline. It is built from the FEM nodal displacements
		/// times Scale when Deformed is set and displacements exist, and is the member's own
		/// geometry otherwise.
		/// </summary>
		public IList<CI.Geometry3D.IPolyLine3D> Polyline
        {
            get
            {
                var pls = new List<IPolyLine3D>(1);
                if (analysisSetup.Deformed && analysisSetup.NodesDxyz != null)
                {
                    pls.Add(FemMeshHelper.CreateDeformedLine(this.Member, this.analysisModel, analysisSetup.NodesDxyz, 
						analysisSetup.Scale));
                    return pls;
                }
                pls.Add(Member.Geometry);
                return pls;
            }
        }

		/// <summary>
		/// Eccentricity of the element at index, at its begin or end. A non-member item or an index
		/// outside 0..Count-1 gives a zero vector.
		/// </summary>
		public Vector3D GetOffset(int index, bool begin)
		{
			var beam = this.DataElement as IMember1D;
			if (beam == null)
				return new Vector3D();
			if (index > beam.Elements1D.Count - 1 || index < 0)
				return new Vector3D();
			var beamElement = beam.Elements1D[index];
			if (begin)
				return new Vector3D(beamElement.EccentricityBeginX, beamElement.EccentricityBeginY,
					       beamElement.EccentricityBeginZ);
			return new Vector3D(beamElement.EccentricityEndX, beamElement.EccentricityEndY, beamElement.EccentricityEndZ);
		}

		/// <summary>
		/// The element's RotationRx is the same at both ends, so begin is not used. An out-of-range
		/// index gives 0.
		/// </summary>
		public double GetRotation(int index, bool begin)
		{
			var beam = this.DataElement as IMember1D;
			if (beam == null)
				return 0d;
			if (index > beam.Elements1D.Count - 1 || index < 0)
				return 0d;
			var beamElement = beam.Elements1D[index];
			return beamElement.RotationRx;
		}

        [Obsolete("Use GetOffset")]
		public double OffsetY
		{
			get { return 0d; }
		}

        [Obsolete("Use GetOffset")]
		public double OffsetZ
		{
			get { return 0d; }
		}

        /// <summary>
        /// Alpha is the section's principal-axis angle. Values within 0.09 rad of 0 or ±π/2 count
        /// as axis-aligned and are dropped. For example, alpha 1.52 is dropped because it is within
        /// 0.09 of 1.5708. An empty Elements1D gives zero.
        /// </summary>
        [Obsolete("Use GetRotation")]
		public double RotationX
		{
            get
            {
                var alpha = 0d;
                if (this.Member.Elements1D.Count > 0)
                {
                    alpha = this.Member.Elements1D[0].CrossSectionBegin.CssCharact.Alpha;
                    if (alpha.IsEqual(Math.PI / 2, 0.09) || alpha.IsEqual(-Math.PI / 2, 0.09) || alpha.IsEqual(0, 0.09))
                    {
                        alpha = 0;
                    }

                }
                // The element rotation is negated before alpha is added. For example, RotationRx
                // 0.3 and alpha 0.5 give -0.3 + 0.5 = 0.2.
                return this.Member.Elements1D.Count > 0 ? -1 * this.Member.Elements1D[0].RotationRx + alpha : alpha;
            }
		}

		public double ScaleY
		{
			get { return 1d; }
		}

		public double ScaleZ
		{
			get { return 1d; }
		}

		public double OffsetBegin
		{
            get { return 0d; }
		}

		public double OffsetEnd
		{
			get { return 0d; }
        }

		public bool Is3DArrow
		{
			get { return true;}
		}

		public double PositionBegin
		{
			get { return 0d; }
		}

		public double PositionEnd
		{
			get { return 1d; }
		}

		public double ValueAtBegin
		{
			get { return 0d; }
		}

		public double ValueAtEnd
		{
			get { return 0d; }
		}

		public LinePattern LinePattern
		{
			get { return LinePattern.Plain; }
		}

		public float LineThickness
		{
			get { return 0.5f; }
		}

		public bool IsHighlightLine
		{
			get { return false; }
		}

		/// <summary>
		/// Node labels show only when the mesh applies to this member: either the setup is not
		/// limited to the current entity, or the member is highlighted. DisplayLabelNodes must also
		/// be on. For example, limited and not highlighted gives false whatever DisplayLabelNodes
		/// says.
		/// </summary>
		public bool DrawNodeLabels
		{
			get { return (this.analysisSetup.DrawMeshOnlyOnCurrentEntity &&
					this.IsHighLighted || !this.analysisSetup.DrawMeshOnlyOnCurrentEntity)
					? this.analysisSetup.DisplayLabelNodes : false; }
		}

		/// <summary>
		/// Same applicability rule as node labels, gated by DisplayLabelElement1D.
		/// </summary>
		public bool DrawElementLabels
		{
			get { return (this.analysisSetup.DrawMeshOnlyOnCurrentEntity &&
					this.IsHighLighted || !this.analysisSetup.DrawMeshOnlyOnCurrentEntity)
					? this.analysisSetup.DisplayLabelElement1D : false; }
		}

		/// <summary>
		/// One label point is made for each FEM element of each structural element whose begin and
		/// end nodes both appear in MapedNodes. It is the point GetPointOnSegment gives for 0.4 on
		/// the begin-to-end segment. The point's Name is set to the FEM element ID so the strategy
		/// can print it. Skipped elements simply produce no label.
		/// </summary>
		public IList<IPoint3D> GetListElem1DLabels()
		{
            var eleLabels = new List<IPoint3D>();
            if (this.analysisSetup.DisplayLabelElement1D)
            {
                foreach (IElement1D el in this.Member.Elements1D)
                {
                    if (this.analysisModel.MapStructuralElem1D.ContainsKey(el.Id))
                    {
                        foreach (IFemElement1D femEl in this.analysisModel.MapStructuralElem1D[el.Id])
                        {
                            if (this.analysisModel.MapedNodes.ContainsKey(femEl.IdBeginNode)
                                && this.analysisModel.MapedNodes.ContainsKey(femEl.IdEndNode))
                            {
                                var p1 = this.analysisModel.MapedNodes[femEl.IdBeginNode];
                                var p2 = this.analysisModel.MapedNodes[femEl.IdEndNode];
                                var seg = new LineSegment3D(p1, p2);
                                IPoint3D pointFemEle = null;
                                if (GeomOperation.GetPointOnSegment(seg, 0.4, ref pointFemEle))
                                {
                                    (pointFemEle as IModelItem).Name = femEl.ID.ToString();
                                    eleLabels.Add(pointFemEle);
                                }
                            }
                        }

                    }
                }
            }
            return eleLabels;
		}

		public int NodesCount
		{
			get { return this.GetMemberPoints().Count; }
		}

    	/// <summary>
    	/// The label is the FEM node's Id rather than a name. It is empty when analysisSetup is
    	/// null, when the mesh does not apply or when the index is past the last point.
    	/// </summary>
    	public string GetNodeLabel(int nodeIndex)
    	{
			if (this.analysisSetup != null)
			{
				if (this.analysisSetup.DrawMeshOnlyOnCurrentEntity && 
					this.IsHighLighted || !this.analysisSetup.DrawMeshOnlyOnCurrentEntity)
				{ 
					var points = this.GetMemberPoints();
					if (nodeIndex < points.Count)
						return (points[nodeIndex] as IModelItem).Id.ToString();
				}
			}
			return string.Empty;
    	}

        /// <summary>
        /// The first point is the start of the first structural element, then the end node of each
        /// mapped FEM element in order. Elements1D must not be empty, since index 0 is read before
        /// the loop. A missing end node is skipped, which shifts later indexes.
        /// </summary>
        IList<IPoint3D> GetMemberPoints()
		{
            var memberPoints = new List<IPoint3D>();
            memberPoints.Add(this.Member.Elements1D[0].LineSegment.StartPoint);
            foreach (IElement1D el in this.Member.Elements1D)
            {
                if(this.analysisModel.MapStructuralElem1D.ContainsKey(el.Id))
                {
                    foreach (IFemElement1D femEl in this.analysisModel.MapStructuralElem1D[el.Id])
                    {
                        if (this.analysisModel.MapedNodes.ContainsKey(femEl.IdEndNode))
                        {
                            var endPoint = this.analysisModel.MapedNodes[femEl.IdEndNode];
                            memberPoints.Add(endPoint);
                        }
                    }
                }
            }
            return memberPoints;
		}

		/// <summary>
		/// The point list is rebuilt on every call, and an index at or past its count gives null.
		/// </summary>
		public IPoint3D GetNode(int nodeIndex)
		{
			var points = this.GetMemberPoints();
			if (nodeIndex < points.Count) return points[nodeIndex];
			return null;
		}

        [Obsolete("Use GetCrossSectionAtElement")]
		public IList<IPolyLine3D> CrossSection
		{
			get { return GetCrossSection(); }
		}

		/// <summary>
		/// Allows to know the CrossSection at the element, and wheater is at the begining of the elemnet or the end
		/// </summary>
		/// <param name="index">The index of the element (indexes are from 0 to the number of elements)</param>
		/// <param name="begin">If true at beginig, if false at end.</param>
		/// <returns></returns>
		public ICrossSection GetCrossSectionAtElement(int index, bool begin)
		{
			var beam = this.DataElement as IMember1D;
			if (beam == null)
				return null;
			if (index > beam.Elements1D.Count - 1 || index < 0)
				return null;
			var beamElement = beam.Elements1D[index];
			if (beamElement == null)
				return null;
			if (begin)
				return beamElement.CrossSectionBegin;
			return beamElement.CrossSectionEnd;
		}

		/// <summary>
		/// Returns true if the element at the index is tapered.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public bool IsTaperedElement(int index)
		{
			var beam = this.DataElement as IMember1D;
			if (beam == null)
				return false;
			if (index > beam.Elements1D.Count - 1 || index < 0)
				return false;
			var beamElement = beam.Elements1D[index];
			if (beamElement == null)
				return false;
			return beamElement is ITaperedElement;
		}

		/// <summary>
		/// The colour depends only on the palette and highlight state, not on the given section or
		/// component.
		/// </summary>
		public Colors GetCrossSectionComponentColor(ICrossSection crossSection, 
			ICssComponent crossSectionComponent)
		{
			if (Setup.PaletteSettings != null)
			{
				if (IsHighLighted == true)
					return Setup.PaletteSettings.PaletteItems.Find(item => item.PaletteSettingItem == 
				PaletteSettingItem.HighlightForeground).Color;
			   return Setup.PaletteSettings.PaletteItems.Find(item => item.PaletteSettingItem == 
				PaletteSettingItem.Foreground).Color;
			}
			return Colors.FromArgb((byte)255, (byte)0, (byte)0, (byte)0);
		}
		#endregion

        #region IPresenter Members

        
        public IModelItem DataElement
        {
            get
            {
                return this.Member;
            }
            set { Member = value as IMember1D; }
        }

        IMember1D Member { get; set; }
        #endregion

        #region IPresenter Members

        #region GetEntities

        /// <summary>
        /// Highlight and selection must be refreshed before the strategy reads Color, IsSelected
        /// and the label flags.
        /// </summary>
        public IDrawEntity PrepareDrawEntity()
        {
			InitializePropertiesAccToSetup();
			IDrawStrategy drawStrategy = StrategyFactory.GetPolyLineStrategy(TypeStrategy);
			if (drawStrategy != null)
				return drawStrategy.BuildDrawElement(this);
			return null;
        }

		/// <summary>
		/// Every DesignData value returns the same new empty list.
		/// </summary>
		public IList<IDrawEntity> PrepareAssociatedDrawEntities()
		{
			IList<IDrawEntity> propColl = new List<IDrawEntity>();

			if (this.Setup.ViewSettings.DesignData == DesignData.None)
			{
				return propColl;
			}
			if (this.Setup.ViewSettings.DesignData == DesignData.Design)
			{
				return propColl;
			}
			return propColl;
		}
        #endregion

        #endregion

        PolylineStrategyTypes GetPolylineStrategy()
        {
            return PolylineStrategyTypes.BasicOutline;
        }

        /// <summary>
        /// Only the first element's begin section is used. An empty member gives null.
        /// </summary>
        IList<IPolyLine3D> GetCrossSection()
        {
			if (this.Member.Elements1D.Count > 0)
				return CrossSectionHelper.GetPolyline3DFromCrossSection(
					this.Member.Elements1D[0].CrossSectionBegin);
        	return null;
        }
		
		/// <summary>
		/// Reads highlight and selection from the view settings each time, because the manager
		/// reuses one presenter for every member.
		/// </summary>
		private void InitializePropertiesAccToSetup()
		{
			this.IsHighLighted = false;
			if (this.Setup.ViewSettings.HighlitedMembers.Contains(this.DataElement))
			{
				IsHighLighted = true;
			}
			this.IsSelected = false;
			if (this.Setup.ViewSettings.SelectedMembers.Contains(this.DataElement))
			{
				IsSelected = true;
			}
		}
	}
}
