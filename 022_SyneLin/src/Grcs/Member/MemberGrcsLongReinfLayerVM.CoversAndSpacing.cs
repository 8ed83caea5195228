/*
 * Exposes a longitudinal reinforcement layer's cover, spacing and bar-position settings as
 * bindable properties, reading from and writing through the wrapped object Wr. The two vertex
 * properties resolve the layer's stored vertex index (Wr.PosVert) against the editor's
 * cross-section vertex view models, so they depend on that list being current. The choice lists
 * for distance type, end bars and first-bar distance are built on first access and cached in
 * fields. Most setters compare with the stored value and raise a change notification only on a
 * difference.
 */
using System.Collections.Generic;
using System.Linq;

using SyneLin.Controls.PropertyGrid;
using SyneLin.Grcs.Appearance;
using SyneLin.MprlManager.UnitConversion;
using SyneLin.WsBase;
using PrideZa.Plugin;
using PrideZa.Plugin.Library;

namespace SyneLin.Grcs.Member
{
	public partial class MemberGrcsLongReinfLayerVM : DiViewModel<GrcsLongReinfLayerWr>, IPGViewModelAndImage
	{
		public IdNameRec PureCssCompEdge
		{
			get
			{
				// Finds the vertex by its Index, then returns the list entry whose Id GetEdgeById
				// maps to that same vertex object; with no match it falls back to the first entry,
				// or null for an empty list.
				MemberGrcsCssVertexVM edge = myEditorVM.MemberGrcsModelOperation.GetCssVertexVMs().FirstOrDefault((MemberGrcsCssVertexVM aEdge1) => aEdge1.Index == Wr.PosVert);
				if (edge == null)
				{
					return BarPosCssCompositAxisVertexArray.FirstOrDefault();
				}
				return BarPosCssCompositAxisVertexArray.FirstOrDefault((IdNameRec aEdge) => GetEdgeById(aEdge.Id) == edge);
			}
			set
			{
				// Matches on Id rather than Index; an unknown Id leaves the layer unchanged and
				// raises no notification.
				MemberGrcsCssVertexVM memberGrcsCssVertexVM = myEditorVM.MemberGrcsModelOperation.GetCssVertexVMs().FirstOrDefault((MemberGrcsCssVertexVM aEdge1) => aEdge1.Id == value.Id);
				if (memberGrcsCssVertexVM != null)
				{
					// Reference string and index are written together so they stay in step.
					Wr.SetStrPosVert(memberGrcsCssVertexVM.GetReferenceStrByTypeCrSc());
					Wr.SetPosVert(memberGrcsCssVertexVM.Index);
					OnPropertyChanged(nameof(PureCssCompEdge));
				}
			}
		}

		public IdNameRec SingleBarOriginType
		{
			get
			{
				// Yields the Id of the vertex at Wr.PosVert, or 0 when none matches. For example,
				// PosVert 3 on a vertex with Id 7 selects the option with Id 7.
				int num = (myEditorVM.MemberGrcsModelOperation.GetCssVertexVMs().FirstOrDefault((MemberGrcsCssVertexVM aEdge3) => aEdge3.Index == Wr.PosVert)?.Id).GetValueOrDefault();
				// Ids of zero or below count as unset and select the first option.
				if (num <= 0)
				{
					return SingleBarOriginTypeArray.FirstOrDefault();
				}
				return SingleBarOriginTypeArray.FirstOrDefault((IdNameRec aEdge) => aEdge.Id == num);
			}
			set
			{
				MemberGrcsCssVertexVM memberGrcsCssVertexVM = myEditorVM.MemberGrcsModelOperation.GetCssVertexVMs().FirstOrDefault((MemberGrcsCssVertexVM aEdge) => aEdge.Id == value.Id);
				if (memberGrcsCssVertexVM != null)
				{
					Wr.SetStrPosVert(memberGrcsCssVertexVM.GetReferenceStrByTypeCrSc());
					Wr.SetPosVert(memberGrcsCssVertexVM.Index);
					// Unlike PureCssCompEdge, this also copies the vertex coordinates into the
					// layer, so SingleBarDistY and SingleBarDistZ then show that vertex's position
					// until edited.
					Wr.SetYPos(memberGrcsCssVertexVM.YPos);
					Wr.SetZPos(memberGrcsCssVertexVM.ZPos);
					OnPropertyChanged(nameof(SingleBarOriginType));
				}
			}
		}

		public double SingleBarDistY
		{
			get
			{
				return Wr.YPos;
			}
			set
			{
				if (Wr.YPos != value)
				{
					Wr.SetYPos(value);
					OnPropertyChanged(nameof(SingleBarDistY));
				}
			}
		}

		public double SingleBarDistZ
		{
			get
			{
				return Wr.ZPos;
			}
			set
			{
				if (Wr.ZPos != value)
				{
					Wr.SetZPos(value);
					OnPropertyChanged(nameof(SingleBarDistZ));
				}
			}
		}

		/// <summary>
		/// With NumOfBars 0 both this and NonUniformLayer are false.
		/// </summary>
		public bool SingleBarLayer => base.Wr.NumOfBars == 1;

		public bool NonUniformLayer => base.Wr.NumOfBars > 1;

		private MemberGrcsReinfBarVM GetSingleBar()
		{
			// Only an id list with exactly one entry yields a real id; otherwise -1 is searched,
			// which returns null unless a bar has Id -1.
			int barsId = (base.Wr.BarIds != null && base.Wr.BarIds.Count() == 1) ? base.Wr.BarIds.FirstOrDefault() : (-1);
			return myEditorVM.BarVMs.FirstOrDefault((MemberGrcsReinfBarVM a) => a.Id == barsId);
		}

		public double EdgeCover
		{
			get
			{
				return Wr.MinCover;
			}
			set
			{
				if (Wr.MinCover != value)
				{
					Wr.SetMinCover(value);
					OnPropertyChanged(nameof(EdgeCover));
				}
			}
		}

		public double LeftCover
		{
			get
			{
				return Wr.MinCoverL;
			}
			set
			{
				if (Wr.MinCoverL != value)
				{
					Wr.SetMinCoverL(value);
					OnPropertyChanged(nameof(LeftCover));
				}
			}
		}

		public double RightCover
		{
			get
			{
				return Wr.MinCoverR;
			}
			set
			{
				if (Wr.MinCoverR != value)
				{
					Wr.SetMinCoverR(value);
					OnPropertyChanged(nameof(RightCover));
				}
			}
		}

		public double DistanceFromBar
		{
			get
			{
				return Wr.MinCoverBar;
			}
			set
			{
				if (Wr.MinCoverBar != value)
				{
					Wr.SetMinCoverBar(value);
					OnPropertyChanged(nameof(DistanceFromBar));
				}
			}
		}

		public IdNameRec[] BarDistanceTypeArray
		{
			get
			{
				// The list is built once and kept, so it holds the text read on first access;
				// ToArray hands out a copy each call, so callers cannot change the cache.
				if (myBarDistanceTypeArray == null || myBarDistanceTypeArray.Count() < 1)
				{
					IList<IdNameRec> list = new List<IdNameRec>();
					list.Add(new IdNameRec(0, Library.Strings.CLG_2_Bars_spacing));
					list.Add(new IdNameRec(1, Library.Strings.CLG_2_Bar_dist));
					myBarDistanceTypeArray = list;
				}
				return myBarDistanceTypeArray.ToArray();
			}
		}

		public IdNameRec BarDistanceType
		{
			get
			{
				// Returns null when Wr.DistType is neither 0 nor 1.
				return BarDistanceTypeArray.FirstOrDefault((IdNameRec b) => b.Id == Wr.DistType);
			}
			set
			{
				if (Wr.DistType != value.Id)
				{
					Wr.SetDistType(value.Id);
					OnPropertyChanged(nameof(BarDistanceType));
				}
			}
		}

		public double UserBarDistance
		{
			get
			{
				return Wr.Dist;
			}
			set
			{
				if (Wr.Dist != value)
				{
					Wr.SetDist(value);
					OnPropertyChanged(nameof(UserBarDistance));
				}
			}
		}

		public IdNameRec[] EndBarPosArray
		{
			get
			{
				if (myEndBarPosArray == null || myEndBarPosArray.Count() < 1)
				{
					IList<IdNameRec> list = new List<IdNameRec>();
					list.Add(new IdNameRec(0, Library.Strings.CLG_2_No));
					list.Add(new IdNameRec(1, Library.Strings.CLG_2_Beginning));
					list.Add(new IdNameRec(2, Library.Strings.CLG_2_End));
					myEndBarPosArray = list;
				}
				return myEndBarPosArray.ToArray();
			}
		}

		public IdNameRec EndBarPos
		{
			get
			{
				// Ids 0, 1 and 2 map to none, beginning and end; any other stored value yields
				// null.
				return EndBarPosArray.FirstOrDefault((IdNameRec b) => b.Id == Wr.EndBars);
			}
			set
			{
				if (Wr.EndBars != value.Id)
				{
					Wr.SetEndBars(value.Id);
					OnPropertyChanged(nameof(EndBarPos));
				}
			}
		}

		public double BarsDistance
		{
			get
			{
				return Wr.BarsDist;
			}
			set
			{
				if (Wr.BarsDist != value)
				{
					Wr.SetBarsDist(value);
					OnPropertyChanged(nameof(BarsDistance));
				}
			}
		}

		/// <summary>
		/// The integer bar count is exposed as a double.
		/// </summary>
		public double NumBarsSlab => Wr.NumOfBars;

		public IdNameRec[] TypeFirstBarEdgeDistArray
		{
			get
			{
				if (myTypeFirstBarEdgeDistArray == null || myTypeFirstBarEdgeDistArray.Count() < 1)
				{
					IList<IdNameRec> list = new List<IdNameRec>();
					list.Add(new IdNameRec(0, Library.Strings.CLG_2_Dist_from_edge));
					// The unit name is formatted in at build time, so the cached label keeps the
					// linear unit current when first read.
					list.Add(new IdNameRec(1, string.Format(Library.Strings.CLG_2_Dist_from_bar_axis, Library.Units.CurrentLinearUnitString)));
					list.Add(new IdNameRec(2, Library.Strings.CLG_2_First_bar_edge_dist_any_layer));
					myTypeFirstBarEdgeDistArray = list;
				}
				return myTypeFirstBarEdgeDistArray.ToArray();
			}
		}

		public IdNameRec TypeFirstBarEdgeDist
		{
			get
			{
				return TypeFirstBarEdgeDistArray.FirstOrDefault((IdNameRec b) => b.Id == Wr.DistVert);
			}
			set
			{
				if (Wr.DistVert != value.Id)
				{
					Wr.SetDistVert(value.Id);
					OnPropertyChanged(nameof(TypeFirstBarEdgeDist));
				}
			}
		}

		public double FirstBarEdgeDist
		{
			get
			{
				return Wr.FirstBar;
			}
			set
			{
				if (Wr.FirstBar != value)
				{
					Wr.SetFirstBar(value);
					OnPropertyChanged(nameof(FirstBarEdgeDist));
				}
			}
		}
	}
}
