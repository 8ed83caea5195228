/*
 * Supplies the data that a region draw strategy needs to draw one structural 2D element in 3D:
 * outline region, thickness, Z eccentricity, colour and optionally the FEM mesh with its labels.
 * PrepareDrawEntity first works out whether the element is highlighted. It then picks a strategy
 * type from the setup and builds the entity by passing itself to that strategy. The strategy reads
 * back the properties it needs. Reading FemMeshSegments rebuilds the mesh held in geometryFemMesh,
 * which the label collections expose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.RegionStrategy;
using CI.GraphicModel.Strategy.PolylineStrategy;
using GALVENO.Strategy.RegionStrategy;
using GALVENO.PresentationStrategy;
using CI.Geometry3D;
using GALVENO.Utility;
using CCSG = CI.Geometry;
using GALVENO.Presenter;
using GALVENO.PresenterSetup.Presenter3D;
using GALVENO.StructModel;
using AnalysisModel;
using GALVENO.Results;
using GALVENO.PresenterSetup.Settings;
using GALVENO.StructModel.Collections;
using GALVENO.Results.FemMesh;
using GALVENO.StructModel.Structure;
using Colors = System.Windows.Media.Color;
using GALVENO.PresenterSetup;
using CI.Geometry2D;
using GALVENO.Services.Setup;
using System.Windows.Controls;
using System.Windows.Media;

namespace GALVENO.AnalysisModelPresenter.Presenter3D.ElementPresenters
{
	internal class Element2DPresenter : IPresenter, IRegionDrawStrategyData
	{
		/// <summary>
		/// Working mesh buffer, cleared and refilled on every read of FemMeshSegments.
		/// </summary>
		GraphicFemMesh geometryFemMesh;

        IAnalysisModel analysisModel;

		Element2DPresenterSetup element2DPresenterSetup;

        bool IsHighLighted;

		//Modification for ContainerData
		internal Element2DPresenter(IResults2DDataDraw3D dataElmt, Element2DPresenterSetup element2DPresenterSetup)
		{
            this.StructElement2D = dataElmt.StructElement2D;
            this.analysisModel = dataElmt.AnalysisModel;
			this.element2DPresenterSetup = element2DPresenterSetup;
			this.geometryFemMesh = new GraphicFemMesh();
		}

        internal Element2DPresenter(IElement2D structElement2D, IAnalysisModel analysisModel, Element2DPresenterSetup element2DPresenterSetup)
        {
            this.StructElement2D = structElement2D;
            this.analysisModel = analysisModel;
            this.element2DPresenterSetup = element2DPresenterSetup;
            this.geometryFemMesh = new GraphicFemMesh();
        }

		#region IPresenter Members

		public IModelItem DataElement
		{
			get { return StructElement2D; }
			// A plain IElement2D keeps the current analysis model. Any other value is treated as
			// an IResults2DDataDraw3D, and its element and analysis model replace both fields.
			set 
			{
                this.StructElement2D = value as IElement2D;
                if (this.StructElement2D == null)
                {
                    var wrapperoToCast = value as IResults2DDataDraw3D;
                    this.StructElement2D = wrapperoToCast.StructElement2D;
                    this.analysisModel = wrapperoToCast.AnalysisModel;
                }
            }
		}

		#endregion

        #region IDrawStrategyData Members
		public double InplaneOffset
    	{
			get { return 0d; }
    	}

		/// <summary>
		/// Uses the palette's highlight or normal foreground entry depending on IsHighLighted,
		/// which PrepareDrawEntity sets. Without a palette a fixed ARGB colour is returned.
		/// </summary>
		public Colors Color
        {
            get 
            {
				if (element2DPresenterSetup.PaletteSettings != null)
				{
					if(IsHighLighted == true)
						return element2DPresenterSetup.PaletteSettings.PaletteItems.Find(item => item.PaletteSettingItem == 
					PaletteSettingItem.HighlightForeground).Color;
                   return element2DPresenterSetup.PaletteSettings.PaletteItems.Find(item => item.PaletteSettingItem == 
					PaletteSettingItem.Foreground).Color;

                }
				return Colors.FromArgb((byte)136, (byte)104, (byte)176, (byte)86); 
            }
        }

		public Enum TypeStrategy
		{
			get { return RegionStrategy(); }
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
			get { return string.Empty; }
		}

		public bool FillLabelBackGround
		{
			get { return this.element2DPresenterSetup.FillLabelBackGround; }
		}

		public Colors LabelColor { get { return Colors.FromArgb((byte)255, (byte)0, (byte)0, (byte)0); } }
    	public Color LabelBackgroundColor { get { return Colors.FromArgb((byte)255, (byte)125, (byte)125, 
            (byte)125); } }

        #endregion IDrawStrategyData Members

        #region region Strategy3
		/// <summary>
		/// Without container storage the simple region strategy is used. With DrawMesh on, the mesh
		/// strategy is chosen when the mesh applies to this element; otherwise only the outline is
		/// drawn. The outline comes from the polyline strategy enum, which is why the return type
		/// is Enum.
		/// </summary>
		private Enum RegionStrategy()
		{
			if (this.element2DPresenterSetup.ContStorage == null)
				return RegionStrategyTypes.Simple;

			if (this.element2DPresenterSetup.DrawMesh)
			{
				// Parsed as (onlyCurrent && highlighted) || !onlyCurrent. For example, onlyCurrent
				// true and not highlighted gives false, so the element falls through to
				// BasicOutline.
				if (this.element2DPresenterSetup.DrawMeshOnlyOnCurrentEntity && 
					this.IsHighLighted || !this.element2DPresenterSetup.DrawMeshOnlyOnCurrentEntity)
					return RegionStrategyTypes.CompleteSimpleWithFemMesh;
			}

			return PolylineStrategyTypes.BasicOutline;
		}
		#endregion

		#region IRegionDrawStrategyData Members

		/// <summary>
		/// Runtime type hash plus element Id, so elements of different types with equal Ids get
		/// different values.
		/// </summary>
		public int UniqueID
		{
			get { return (StructElement2D.GetType().GetHashCode() + StructElement2D.Id); }
		}

		public bool IsSelected
		{
			get { return false; }
		}

		public CI.Geometry3D.IRegion3D Region
		{
			get { return this.StructElement2D.GeometricRegion; }
		}

		public double OffsetX
		{
			get { return 0d; }
		}

		public double OffsetY
		{
			get { return 0d; }
		}

		public double OffsetZ
		{
			get { return StructElement2D.EccentricityZ; }
		}

		public double ScaleXYZ
		{
			get { return 1d; }
		}

		public bool DrawNodeLabels
		{
			get { return false; }
		}

		public int NodesCount
		{
			get { return this.Region.Outline.Count; }
		}

    	/// <summary>
    	/// The node at an index is the end point of that outline segment. A null or empty name
    	/// falls back to the Id, so an unnamed point with Id 7 gives "Node 7".
    	/// </summary>
    	public string GetNodeLabel(int nodeIndex)
    	{
            var idPoint = (this.Region.Outline.Segments as IList<ISegment3D>)[nodeIndex].EndPoint as IModelItem;
            if (idPoint.Name == null || idPoint.Name == string.Empty || idPoint.Name == "")
                return "Node " + idPoint.Id.ToString();
            return idPoint.Name;
    	}

    	public CI.Geometry3D.IPoint3D GetNode(int nodeIndex)
        {
            var idPoint = (this.Region.Outline.Segments as IList<ISegment3D>)[nodeIndex].EndPoint;
            return idPoint;
        }

		public Alignment Alignment
		{
			get { return Alignment.Middle; }
		}

		public double Thickness
		{
			get { return StructElement2D.Thickness; }
		}

		/// <summary>
		/// Filled only through geometryFemMesh, so it reflects the latest FemMeshSegments read.
		/// </summary>
		public ICollection<ElementLabel> Element1DLabels
		{
			get { return geometryFemMesh.Element1DLabels; }
		}

		public ICollection<ElementLabel> Element2DLabels
		{
			get { return geometryFemMesh.Element2DLabels; }
		}

		/// <summary>
		/// Each read clears the mesh and rebuilds segments and labels from the analysis model. The
		/// setup's Deformed, NodesDxyz and Scale decide between deformed and undeformed node
		/// positions.
		/// </summary>
		public ICollection<ISegment3D> FemMeshSegments
		{
			get
			{

				geometryFemMesh.Clear();
                FemMeshHelper.ConvertToGeometry(this.StructElement2D.Id, this.analysisModel,  element2DPresenterSetup.NodesDxyz, geometryFemMesh, element2DPresenterSetup.Deformed,
					element2DPresenterSetup.Scale);
               	IDictionary<int, IPoint3D> mapPointDef = FemMeshHelper.PrepareDictionaryOfNodesOneElem2D(this.StructElement2D.Id, this.analysisModel, 
					element2DPresenterSetup.NodesDxyz, element2DPresenterSetup.Deformed, element2DPresenterSetup.Scale);
				// Defaults to every FEM 2D element in the model. The map entry for this structural
				// element narrows it to that element's own FEM elements.
				IList<IFemElement2D> femElems = this.analysisModel.FemElements2D;

                if (analysisModel.MapStructuralElem2D.ContainsKey(this.StructElement2D.Id))
                {
                    femElems = this.analysisModel.MapStructuralElem2D[this.StructElement2D.Id];
                }

                // Labels need the node map; when the helper returns null, only the segments are
                // rebuilt.
                if (mapPointDef != null)
                {
					if (this.element2DPresenterSetup.DisplayLabelElement2D)
                    {
                        FemMeshHelper.PrepareElement2DLabels(femElems, mapPointDef, geometryFemMesh.Element2DLabels);
                    }
					if (this.element2DPresenterSetup.DisplayLabelNodes)
                    {
                        FemMeshHelper.PrepareNodeLabels(mapPointDef.Values, geometryFemMesh.NodeLabels);
                    }

				}

				return geometryFemMesh.FemMeshSegments;
			}
		}

    	/// <summary>
    	/// Node labels are added only during a FemMeshSegments read with DisplayLabelNodes on.
    	/// </summary>
    	public ICollection<ElementLabel> NodeLabels
		{
			get { return geometryFemMesh.NodeLabels; }
		}
		#endregion

		private IElement2D StructElement2D { get; set; }

        #region IPresenter Members
        /// <summary>
        /// IsHighLighted is reset and recomputed here before TypeStrategy and Color are read.
        /// Without this, a reused presenter would keep the last item's highlight state.
        /// </summary>
        public IDrawEntity PrepareDrawEntity()
        {
            this.IsHighLighted = false;
			if (element2DPresenterSetup.ViewSettings.HighlitedMembers.Contains(this.DataElement))
			{
				IsHighLighted = true;
			}
			IDrawStrategy drawStrategy = StrategyFactory.GetRegionStrategy(this.TypeStrategy);
			if (drawStrategy != null)
				return drawStrategy.BuildDrawElement(this);
			return null;
		}

    	public IList<IDrawEntity> PrepareAssociatedDrawEntities()
		{
			return null;
		}
        #endregion
    }
}
