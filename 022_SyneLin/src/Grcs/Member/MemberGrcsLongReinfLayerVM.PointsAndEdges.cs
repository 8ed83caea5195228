/*
 * Exposes the begin and end points, the edge and the edge cover of a longitudinal reinforcement
 * layer as property-grid choices. Getters find the editor's vertex whose Compid and Vertex match
 * the pair stored on PureObject, then return the list entry with that vertex's Id. Setters go the
 * other way: they look the vertex up by the chosen Id and copy its fields back onto PureObject.
 * Choice lists are built lazily into fields on first read and handed out as array copies. Each
 * change notification passes the property's name resource key rather than the property name.
 */
using SyneLin.WsBase;
using SyneLin.Controls.PropertyGrid;
using System.Linq;
using System.Collections.Generic;
using System;

namespace SyneLin.Grcs.Member
{
	public partial class MemberGrcsLongReinfLayerVM : DiViewModel<GrcsLongReinfLayerWr>, IPGViewModelAndImage
	{
		[PGProperty(ResourceType = typeof(GrcsMemberLocalization), Category = "ReinfGeomCategory", NameResourceName = "MemberGrcsLongReinfLayerVMBeginPointOriginTypeName", DescriptionResourceName = "MemberGrcsLongReinfLayerVMBeginPointOriginTypeDescription", SortOrder = 1)]
		[PGPropertyConverterAttribute(DisplayMemberPath = "Name", ValueMemberPath = "Id", SortMemberPath = "Id")]
		public IdNameRec BeginPointOriginType
		{
			get
			{
				// The stored begin point is matched on both component id and vertex index, since a
				// vertex index alone can repeat across components.
				MemberGrcsCssVertexVM cssVertex = myEditorVM.CssVerticesArray.FirstOrDefault(p => (p.Compid == PureObject.CssVertexBegCompId) && (p.Vertex == PureObject.CssVertexBegVertex));
				Int32 id = (cssVertex != null) ? cssVertex.Id : -1;
				// No matching vertex gives -1, so this branch also covers a match whose Id is zero
				// or negative; either way the first origin type is returned, or null if the list
				// is empty.
				if (id <= 0)
				{
					return this.PointOriginTypeArray.FirstOrDefault();
				}
				return this.PointOriginTypeArray.FirstOrDefault(p => p.Id == id);
			}
			set
			{
				// The chosen entry's Id is resolved back to a vertex in the editor's list; an Id
				// with no vertex leaves the begin point unchanged and raises no notification.
				MemberGrcsCssVertexVM cssVertex = myEditorVM.CssVerticesArray.FirstOrDefault(p => p.Id == value.Id);
				if (cssVertex != null)
				{
					PureObject.CssVertexBegCompId = cssVertex.Compid;
					PureObject.CssVertexBegVertex = cssVertex.Vertex;
					// The corner id is stored as well as the component and vertex, so the vertex's
					// corner data is kept with the begin point.
					PureObject.CssVertexBegCornerId = cssVertex.CornerId;      
					OnPropertyChanged("MemberGrcsLongReinfLayerVMBeginPointOriginTypeName");
				}
			}
		}
		/// <summary>
		/// Builds a display label for a vertex; Vertex is zero-based and shown one-based, so Compid
		/// 3, CornerId 0, Vertex 0 with addCompId true formats as component 3, vertex 1.
		/// </summary>
		private string GetVertexString(MemberGrcsCssVertexVM cssVertex, bool addCompId)
		{
			if (cssVertex.Compid > 0)
			{
				// A positive corner id takes priority over addCompId, and the label then shows the
				// corner and the vertex, not the component.
				if (cssVertex.CornerId > 0)
				{
					return string.Format(RsLib.RsResources.GetString("MemberGrcsLongReinfLayerVMCornerOfComponent"), cssVertex.CornerId, cssVertex.Vertex + 1);
				}
				else if (addCompId)
				{
					return string.Format(RsLib.RsResources.GetString("MemberGrcsLongReinfLayerVMComponentVertex"), cssVertex.Compid, cssVertex.Vertex + 1);
				}
				else
				{
					return string.Format(RsLib.RsResources.GetString("MemberGrcsLongReinfLayerVMVertex"), cssVertex.Vertex + 1);
				}
			}
			else
			{
				// Compid of zero or less means the vertex is not tied to a component, and the
				// label is formatted with this view model as its argument.
				return string.Format(RsLib.RsResources.GetString("MemberGrcsLongReinfLayerVMArbitraryPoint"), this);
			}
		}

		/// <summary>
		/// Distance along  Y axis Member starting point
		/// </summary>
		[PGProperty(ResourceType = typeof(GrcsMemberLocalization), Category = "ReinfGeomCategory", NameResourceName = "MemberGrcsLongReinfLayerVMBegPointDistYName", DescriptionResourceName = "MemberGrcsLongReinfLayerVMBegPointDistYDescription", SortOrder = 2)]
		public Double BegPointDistY
		{
			get { return PureObject.BegPointDistY; }
			set
			{
				// Doubles are compared exactly, so assigning the current value writes nothing and
				// raises no notification.
				if (PureObject.BegPointDistY != value)
				{
					PureObject.BegPointDistY = value;
					OnPropertyChanged("MemberGrcsLongReinfLayerVMBegPointDistYName");
				}
			}
		}
		/// <summary>
		/// Distance along  Z axis Member starting point
		/// </summary>
		[PGProperty(ResourceType = typeof(GrcsMemberLocalization), Category = "ReinfGeomCategory", NameResourceName = "MemberGrcsLongReinfLayerVMBegPointDistZName", DescriptionResourceName = "MemberGrcsLongReinfLayerVMBegPointDistZDescription", SortOrder = 3)]
		public Double BegPointDistZ
		{
			get { return PureObject.BegPointDistZ; }
			set
			{
				if (PureObject.BegPointDistZ != value)
				{
					PureObject.BegPointDistZ = value;
					OnPropertyChanged("MemberGrcsLongReinfLayerVMBegPointDistZName");
				}
			}
		}
		[PGProperty(ResourceType = typeof(GrcsMemberLocalization), Category = "ReinfGeomCategory", NameResourceName = "MemberGrcsLongReinfLayerVMEndPointOriginTypeName", DescriptionResourceName = "MemberGrcsLongReinfLayerVMEndPointOriginTypeDescription", SortOrder = 4)]
		[PGPropertyConverterAttribute(DisplayMemberPath = "Name", ValueMemberPath = "Id", SortMemberPath = "Id")]
		public IdNameRec EndPointOriginType
		{
			get
			{
				// Mirrors BeginPointOriginType but reads and writes the CssVertexEnd fields, so
				// the two ends are chosen independently from the same vertex list.
				MemberGrcsCssVertexVM cssVertex = myEditorVM.CssVerticesArray.FirstOrDefault(p => (p.Compid == PureObject.CssVertexEndCompId) && (p.Vertex == PureObject.CssVertexEndVertex));
				Int32 id = (cssVertex != null) ? cssVertex.Id : -1;
				if (id <= 0)
				{
					return this.PointOriginTypeArray.FirstOrDefault();
				}
				return this.PointOriginTypeArray.FirstOrDefault(s => s.Id == id);
			}
			set
			{
				MemberGrcsCssVertexVM cssVertex = myEditorVM.CssVerticesArray.FirstOrDefault(p => p.Id == value.Id);
				if (cssVertex != null)
				{
					// Compid, Vertex and CornerId are copied together so the stored end point
					// always comes from one vertex entry.
					PureObject.CssVertexEndCompId = cssVertex.Compid;
					PureObject.CssVertexEndVertex = cssVertex.Vertex;
					PureObject.CssVertexEndCornerId = cssVertex.CornerId;      
					OnPropertyChanged("MemberGrcsLongReinfLayerVMEndPointOriginTypeName");
				}
			}
		}
		/// <summary>
		/// Distance along  Y axis Member ending point
		/// </summary>
		[PGProperty(ResourceType = typeof(GrcsMemberLocalization), Category = "ReinfGeomCategory", NameResourceName = "MemberGrcsLongReinfLayerVMEndPointDistYName", DescriptionResourceName = "MemberGrcsLongReinfLayerVMEndPointDistYDescription", SortOrder = 5)]
		public Double EndPointDistY
		{
			get { return PureObject.EndPointDistY; }
			set
			{
				if (PureObject.EndPointDistY != value)
				{
					PureObject.EndPointDistY = value;
					OnPropertyChanged("MemberGrcsLongReinfLayerVMEndPointDistYName");
				}
			}
		}
		/// <summary>
		/// Distance along  Z axis Member ending point
		/// </summary>
		[PGProperty(ResourceType = typeof(GrcsMemberLocalization), Category = "ReinfGeomCategory", NameResourceName = "MemberGrcsLongReinfLayerVMEndPointDistZName", DescriptionResourceName = "MemberGrcsLongReinfLayerVMEndPointDistZDescription", SortOrder = 6)]
		public Double EndPointDistZ
		{
			get { return PureObject.EndPointDistZ; }
			set
			{
				if (PureObject.EndPointDistZ != value)
				{
					PureObject.EndPointDistZ = value;
					OnPropertyChanged("MemberGrcsLongReinfLayerVMEndPointDistZName");
				}
			}
		}
		[PGProperty(ResourceType = typeof(GrcsMemberLocalization), Category = "ReinfBelongingCategory", NameResourceName = "MemberGrcsLongReinfLayerVMCssCompEdgesArrayName", DescriptionResourceName = "MemberGrcsLongReinfLayerVMCssCompEdgesArrayDescription", SortOrder = 1)]
		[PGPropertyConverter(DisplayMemberPath = "Name", SortMemberPath = "Id", ValueMemberPath = "Id")]
		public IdNameRec[] CssCompEdgesArray
		{
			get
			{
				// The list is rebuilt while it is null or empty, so an empty vertex list is
				// scanned again on every read; once it has entries it is not rebuilt when the
				// editor's vertices change.
				if (myCssCompEdgesArray == null || myCssCompEdgesArray.Count < 1)
				{
					myCssCompEdgesArray = new List<IdNameRec>();
					foreach (var value in myEditorVM.CssVerticesArray)
					{
						// Each entry takes the vertex's Id as its value, which the CssCompEdge
						// setter uses to find the vertex again.
						myCssCompEdgesArray.Add(new IdNameRec((value as MemberGrcsCssVertexVM).Id, GetEdgeString(value as MemberGrcsCssVertexVM)));
					}
				}
				// ToArray returns a new array, so callers cannot change the cached list.
				return myCssCompEdgesArray.ToArray();
			}
		}
		[PGProperty(ResourceType = typeof(GrcsMemberLocalization), Category = "ReinfBelongingCategory", NameResourceName = "MemberGrcsLongReinfLayerVMCssCompEdgeName", DescriptionResourceName = "MemberGrcsLongReinfLayerVMCssCompEdgeDescription", SortOrder = 2)]
		[PGPropertyConverter(DisplayMemberPath = "Name", SortMemberPath = "Id", ValueMemberPath = "Id")]
		public IdNameRec CssCompEdge
		{
			get
			{
				MemberGrcsCssVertexVM edge = myEditorVM.CssVerticesArray.FirstOrDefault(s => ((s.Compid == PureObject.CssEdgeCompId) && (s.Vertex == PureObject.CssEdgeVertex)));
				// When no vertex matches the stored edge, the first edge entry is returned, or
				// null when there are no edges.
				if (edge == null)
				{
					return this.CssCompEdgesArray.FirstOrDefault();
				}
				return this.CssCompEdgesArray.FirstOrDefault(s => s.Id == edge.Id);
			}
			set
			{
				MemberGrcsCssVertexVM cssVertex = myEditorVM.CssVerticesArray.FirstOrDefault(v => v.Id == value.Id);
				if (cssVertex != null)
				{
					// Only component and vertex are stored for the edge; unlike the begin and end
					// points, no corner id is kept.
					PureObject.CssEdgeCompId = cssVertex.Compid;
					PureObject.CssEdgeVertex = cssVertex.Vertex;
					OnPropertyChanged("MemberGrcsLongReinfLayerVMCssCompEdgeName");
				}
			}
		}
		private string GetEdgeString(MemberGrcsCssVertexVM cssEdge)
		{
			// The format is chosen from the whole editor vertex list, not from this vertex, so all
			// labels share one style; for example Compid 1, Vertex 2 shows as component 1, edge 3
			// if any vertex has a positive Compid, otherwise as edge 3.
			if (myEditorVM.CssVerticesArray.Any(p => p.Compid > 0))
			{
				return string.Format(RsLib.RsResources.GetString("MemberGrcsLongReinfLayerVMComponentEdge"), cssEdge.Compid, cssEdge.Vertex + 1);
			}
			return string.Format(RsLib.RsResources.GetString("MemberGrcsLongReinfLayerVMEdge"), cssEdge.Vertex + 1);
		}
		/// <summary>
		/// Cover over which the longitudinal reinforcement bar is situated
		/// </summary>
		[PGProperty(ResourceType = typeof(GrcsMemberLocalization), Category = "ReinfBelongingCategory", NameResourceName = "MemberGrcsLongReinfLayerVMEdgeTypeCoverName", DescriptionResourceName = "MemberGrcsLongReinfLayerVMEdgeTypeCoverDescription", SortOrder = 3)]
		[PGPropertyConverter(DisplayMemberPath = "Name", SortMemberPath = "Id", ValueMemberPath = "Id")]
		public IdNameRec[] CssEdgeTypeCoverArray
		{
			get
			{
				// Holds exactly two fixed entries: Id 1 for the user cover and Id 2 for the edge
				// cover, built once and then reused.
				if (myCssEdgeTypeCoverArray == null || myCssEdgeTypeCoverArray.Count < 1)
				{
					List<IdNameRec> array = new List<IdNameRec>();
					array.Add(new IdNameRec(1, GrcsMemberLocalization.MemberGrcsRoleReinfByUserCover));
					array.Add(new IdNameRec(2, GrcsMemberLocalization.MemberGrcsRoleReinfByEdgeCover));
					myCssEdgeTypeCoverArray = array;
				}
				return myCssEdgeTypeCoverArray.ToArray();
			}
		}
		[PGProperty(ResourceType = typeof(GrcsMemberLocalization), Category = "ReinfBelongingCategory", NameResourceName = "MemberGrcsLongReinfLayerVM_LayerEdgeCoverName", DescriptionResourceName = "MemberGrcsLongReinfLayerVM_LayerEdgeCoverDescription", SortOrder = 5)]
		[PGPropertyConverter(DisplayMemberPath = "Name", SortMemberPath = "Id", ValueMemberPath = "Id")]
		public IdNameRec EdgeCoverByUser
		{
			get
			{
				// The stored flag maps to the entry ids: false selects Id 1 and true selects Id 2,
				// looked up in EdgeTypeCoverArray.
				if (! PureObject.EdgeCoverByUser)
				{
					return this.EdgeTypeCoverArray.FirstOrDefault(s => s.Id == 1);
				}
				return this.EdgeTypeCoverArray.FirstOrDefault(s => s.Id == 2);
			}
			set
			{
				// Only Id 2 sets the flag; Id 1 or any other id clears it.
				Boolean cover = (value.Id == 2); 
				if (cover != PureObject.EdgeCoverByUser)
				{
					PureObject.EdgeCoverByUser = cover;
					OnPropertyChanged("MemberGrcsLongReinfLayerVM_LayerEdgeCoverName");
				}
			}
		}
		[PGProperty(ResourceType = typeof(GrcsMemberLocalization), Category = "ReinfBelongingCategory", NameResourceName = "MemberGrcsLongReinfLayerVMPureCssCompEdgesName", DescriptionResourceName = "MemberGrcsLongReinfLayerVMPureCssCompEdgesDescription", SortOrder = 6)]
		[PGPropertyConverter(DisplayMemberPath = "Name", SortMemberPath = "Id", ValueMemberPath = "Id")]
		public IdNameRec[] PureCssCompEdgesArray
		{
			get
			{
				if (myPureCssCompEdgesArray == null || myPureCssCompEdgesArray.Count < 1)
				{
					myPureCssCompEdgesArray = new List<IdNameRec>();
					// Built the same way as CssCompEdgesArray but from PureCssVerticesArray, while
					// GetEdgeString still picks the label format from CssVerticesArray.
					foreach (var value in myEditorVM.PureCssVerticesArray)
					{
						myPureCssCompEdgesArray.Add(new IdNameRec((value as MemberGrcsCssVertexVM).Id, GetEdgeString(value as MemberGrcsCssVertexVM)));
					}
				}
				return myPureCssCompEdgesArray.ToArray();
			}
		}
	}
}
