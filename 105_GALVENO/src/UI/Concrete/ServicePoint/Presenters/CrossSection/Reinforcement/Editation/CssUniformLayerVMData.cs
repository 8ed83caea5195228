/*
 * Lets the editor view model change one uniform reinforcement bar layer, where every bar shares a
 * diameter and material. Initialize reads the layer's first and last bars and its position input,
 * and loads diameter, material, end coordinates, vertex bindings or edge covers into the base view
 * model. Each setter then writes one value back into the layer's position input or bar group,
 * raises the layer's change event, and copies the layer's resulting bar count into NumberOfBars.
 * Start and end points are handled by the same methods: one pair works on vertex-bound line ends,
 * the other on free points.
 */
using System;
using System.Linq;
using System.Windows.Data;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Material;
using System.Windows;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
	public abstract class CssUniformLayerVMData : CssReinfLayerVMDataBase
	{
		public CssUniformLayerVMData(bool fromTD, IMprlItemToProjectControl mprlControler) : base(fromTD, mprlControler)
		{
		}

		/// <summary>
		/// Calls CheckNumberOfBars after writing the diameter, so NumberOfBars matches whatever
		/// count the layer holds afterwards.
		/// </summary>
		protected override double UpdateDiameter(double value)
		{
			(ReinfBarLayer as IReinfBarsGroupUniform).BarsDiameter = value;

			CheckNumberOfBars();

			return value;
		}

		/// <summary>
		/// Needs a layer with at least one bar, because it reads the first bar and the one at Count
		/// - 1. With a single bar, both reads return that bar, so the start and end coincide.
		/// </summary>
		protected override void Initialize(IReinfBarsGroupBase data, int id)
		{
			ReinfBarLayer = data;
			Id = id;
			Bars = CollectionViewSource.GetDefaultView(data.Bars);

			var firstBar = ReinfBarLayer.Bars[0];
			var lastBar = ReinfBarLayer.Bars[ReinfBarLayer.Bars.Count - 1];
			InitializeData(firstBar.Diameter, firstBar.Material, firstBar.CentrePoint.X, firstBar.CentrePoint.Y, lastBar.CentrePoint.X, lastBar.CentrePoint.Y);

			// A line end bound to a section vertex loads that vertex's input point and ids. A free
			// end falls back to the bar centre and uses -1 for all three ids.
			if (ReinfBarLayer.TypeInputPosition is BarTypePosLayerInLine)
			{
				var pos = ReinfBarLayer.TypeInputPosition as BarTypePosLayerInLine;
				if (pos.BegPoint is ReinfSectPointCssVert)
				{
					InitializeInputPoint((pos.BegPoint as ReinfSectPointCssVert).InpPoint.X, (pos.BegPoint as ReinfSectPointCssVert).InpPoint.Y);
					InitializeInputPointType((pos.BegPoint as ReinfSectPointCssVert).IdComponent, (pos.BegPoint as ReinfSectPointCssVert).IdOpening, (pos.BegPoint as ReinfSectPointCssVert).IndexVertex);
				}
				else
				{
					InitializeInputPoint(firstBar.CentrePoint.X, firstBar.CentrePoint.Y);
					InitializeInputPointType(-1, -1, -1);
				}
				if (pos.EndPoint is ReinfSectPointCssVert)
				{
					InitializeInputPointEnd((pos.EndPoint as ReinfSectPointCssVert).InpPoint.X, (pos.EndPoint as ReinfSectPointCssVert).InpPoint.Y);
					InitializeInputPointTypeEnd((pos.EndPoint as ReinfSectPointCssVert).IdComponent, (pos.EndPoint as ReinfSectPointCssVert).IdOpening, (pos.EndPoint as ReinfSectPointCssVert).IndexVertex);
				}
				else
				{
					InitializeInputPointEnd(lastBar.CentrePoint.X, lastBar.CentrePoint.Y);
					InitializeInputPointTypeEnd(-1, -1, -1);
				}
			}
			else if (ReinfBarLayer.TypeInputPosition is BarTypePosLayerOnCssEdgeInclCover)
			{
				var pos = ReinfBarLayer.TypeInputPosition as BarTypePosLayerOnCssEdgeInclCover;
				CssComponentId = pos.IdComponent;
				// The stored edge index is zero-based and is shown one-based, so IndexEdge 0
				// appears as edge 1.
				ComponentEdgeIndex = pos.IndexEdge + 1;

				InitializeCovers(pos.EdgeCover, pos.LeftCover, pos.RightCover);
			}
			else if (ReinfBarLayer.TypeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover)
			{
				var pos = ReinfBarLayer.TypeInputPosition as BarTypePosLayerOnPureCssEdgeInclCover;
				CssComponentId = pos.IdComponent;
				ComponentEdgeIndex = pos.IndexEdge + 1;

				InitializeCovers(pos.EdgeCover, pos.LeftCover, pos.RightCover);
			}
			else if (ReinfBarLayer.TypeInputPosition is BarTypePosLayerOnCssArcEdge)
			{
				var pos = ReinfBarLayer.TypeInputPosition as BarTypePosLayerOnCssArcEdge;
				CssComponentId = pos.IdComponent;
				ComponentEdgeIndex = pos.IndexEdge + 1;

				// An arc edge carries only an edge cover here, so the left and right covers are
				// loaded as 0.
				InitializeCovers(pos.EdgeCover, 0, 0);
			}
		}

		protected override double GetAsLayer()
		{
			// Area is n·π·d²/4. For example, 4 bars of diameter 0.02 give 4·π·0.0004/4 ≈
			// 0.0012566, in the diameter's unit squared.
			return ReinfBarLayer.NumberOfBars * Math.PI * Math.Pow(Diameter, 2) / 4;
		}

		protected override string GetTypeOfPrestressing()
		{
			// Returns an empty string, and the three members below ignore their value or return 0,
			// so a uniform layer stores no prestressing type or duct data.
			return string.Empty;
		}

		protected override void UpdatePrestressReinforcementType(FatigueTypeOfPrestressingSteel value)
		{

		}

		protected override double UpdateDiameterDuct(double value)
		{
			return 0;
		}

		protected override void UpdateMaterialDuct(MaterialDuct value)
		{

		}

		protected override void SetInputBarPosition(double x, double y)
		{
			SetInputBarPosition(x, y, ReinfBarLayer);
		}

		/// <summary>
		/// Only line layouts are handled; any other position type leaves the layer untouched. A
		/// vertex-bound start gets its input point replaced, and the shown centre is then read from
		/// OutPoint rather than from the typed (x, y). A free start is moved through
		/// SetBarPosition, and the centre is then read from the first bar.
		/// </summary>
		protected void SetInputBarPosition(double x, double y, IReinfBarsGroupBase layer)
		{
			if (layer.TypeInputPosition is BarTypePosLayerInLine)
			{
				if ((layer.TypeInputPosition as BarTypePosLayerInLine).BegPoint is ReinfSectPointCssVert)
				{
					var pos = (layer.TypeInputPosition as BarTypePosLayerInLine).BegPoint as ReinfSectPointCssVert;

					pos.InpPoint = new Point(x, y);

					(layer as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();

					CentreX = pos.OutPoint.X;
					CentreY = pos.OutPoint.Y;

					CheckNumberOfBars();
				}
				else
				{
					SetBarPosition(x, y);

					CentreX = layer.Bars.First().CentrePoint.X;
					CentreY = layer.Bars.First().CentrePoint.Y;
				}
			}
		}

		protected override void SetEndInputBarPosition(double x, double y)
		{
			SetEndInputBarPosition(x, y, ReinfBarLayer);
		}

		/// <summary>
		/// Mirrors SetInputBarPosition for the row's end, reading the free case's centre from the
		/// last bar.
		/// </summary>
		protected void SetEndInputBarPosition(double x, double y, IReinfBarsGroupBase layer)
		{
			if (layer.TypeInputPosition is BarTypePosLayerInLine)
			{
				if ((layer.TypeInputPosition as BarTypePosLayerInLine).EndPoint is ReinfSectPointCssVert)
				{
					var pos = (layer.TypeInputPosition as BarTypePosLayerInLine).EndPoint as ReinfSectPointCssVert;

					pos.InpPoint = new Point(x, y);

					(layer as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();

					CentreXEnd = pos.OutPoint.X;
					CentreYEnd = pos.OutPoint.Y;

					CheckNumberOfBars();
				}
				else
				{
					SetEndBarPosition(x, y);

					CentreXEnd = layer.Bars.Last().CentrePoint.X;
					CentreYEnd = layer.Bars.Last().CentrePoint.Y;
				}
			}
		}

		/// <summary>
		/// Moves the row's start, where it is bound to no vertex of the section, straight to the
		/// point: the row then runs from there to its end as it lies now.
		/// </summary>
		protected override void SetBarPosition(double x, double y)
		{
			MoveRowEnds(new Point(x, y), null);
		}

		/// <summary>
		/// Moves only the end point and keeps the start as it lies now.
		/// </summary>
		protected override void SetEndBarPosition(double x, double y)
		{
			MoveRowEnds(null, new Point(x, y));
		}

		/// <summary>
		/// A null argument keeps that end where it is. A between-two-points layout is updated in
		/// place. A line layout is replaced by a new between-two-points layout built from the
		/// current output points, which drops any vertex binding. Any other layout is left as is,
		/// but the change event is still raised.
		/// </summary>
		private void MoveRowEnds(Point? begin, Point? end)
		{
			var layer = (ReinfBarsGroupBase)ReinfBarLayer;
			if (layer.TypeInputPosition is BarTypePosLayerBetween2Points between)
			{
				between.SetBeginPoint(begin ?? between.BegPoint);
				between.SetEndPoint(end ?? between.EndPoint);
			}
			else if (layer.TypeInputPosition is BarTypePosLayerInLine inLine)
			{
				layer.TypeInputPosition = new BarTypePosLayerBetween2Points(begin ?? inLine.BegPoint.OutPoint, end ?? inLine.EndPoint.OutPoint);
			}

			layer.AddChangeInpPosDataEvent();
		}

		protected override int SetNumberOfBarsInLayer(int newNumber)
		{
			ReinfBarLayer.NumberOfBars = newNumber;

			// Returns the count read back from the layer, not newNumber, so any value the layer
			// adjusts on assignment is what the caller sees.
			return ReinfBarLayer.NumberOfBars;
		}

		/// <summary>
		/// Assigns only on a difference, which avoids a redundant setter call when the counts
		/// already agree.
		/// </summary>
		protected virtual void CheckNumberOfBars()
		{
			if (NumberOfBars != ReinfBarLayer.NumberOfBars)
			{
				NumberOfBars = ReinfBarLayer.NumberOfBars;
			}
		}

		protected override void SetMaterialInLayer(IMatPrestressSteel newMaterial)
		{
			(ReinfBarLayer as IReinfBarsGroupUniform).BarsMaterial = newMaterial;
		}

		/// <summary>
		/// Only the three edge layouts store an edge cover. For any other layout the value is
		/// returned unchanged and nothing is written or raised.
		/// </summary>
		protected override double SetEdgeCoverLayer(double value)
		{
			if (ReinfBarLayer.TypeInputPosition is BarTypePosLayerOnCssEdgeInclCover)
			{
				(ReinfBarLayer.TypeInputPosition as BarTypePosLayerOnCssEdgeInclCover).EdgeCover = value;

				(ReinfBarLayer as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();
				CheckNumberOfBars();
			}
			else if (ReinfBarLayer.TypeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover)
			{
				(ReinfBarLayer.TypeInputPosition as BarTypePosLayerOnPureCssEdgeInclCover).EdgeCover = value;

				(ReinfBarLayer as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();
				CheckNumberOfBars();
			}
			else if (ReinfBarLayer.TypeInputPosition is BarTypePosLayerOnCssArcEdge)
			{
				(ReinfBarLayer.TypeInputPosition as BarTypePosLayerOnCssArcEdge).EdgeCover = value;

				(ReinfBarLayer as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();
				CheckNumberOfBars();
			}

			return value;
		}

		/// <summary>
		/// Only the two straight-edge layouts have side covers. For an arc edge or any other layout
		/// the value is returned without being stored.
		/// </summary>
		protected override double SetLeftCoverLayer(double value)
		{
			if (ReinfBarLayer.TypeInputPosition is BarTypePosLayerOnCssEdgeInclCover)
			{
				(ReinfBarLayer.TypeInputPosition as BarTypePosLayerOnCssEdgeInclCover).LeftCover = value;

				(ReinfBarLayer as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();
				CheckNumberOfBars();
			}
			else if (ReinfBarLayer.TypeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover)
			{
				(ReinfBarLayer.TypeInputPosition as BarTypePosLayerOnPureCssEdgeInclCover).LeftCover = value;

				(ReinfBarLayer as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();
				CheckNumberOfBars();
			}

			return value;
		}

		/// <summary>
		/// Same rule as SetLeftCoverLayer, applied to the right cover.
		/// </summary>
		protected override double SetRightCoverLayer(double value)
		{
			if (ReinfBarLayer.TypeInputPosition is BarTypePosLayerOnCssEdgeInclCover)
			{
				(ReinfBarLayer.TypeInputPosition as BarTypePosLayerOnCssEdgeInclCover).RightCover = value;

				(ReinfBarLayer as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();
				CheckNumberOfBars();
			}
			else if (ReinfBarLayer.TypeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover)
			{
				(ReinfBarLayer.TypeInputPosition as BarTypePosLayerOnPureCssEdgeInclCover).RightCover = value;

				(ReinfBarLayer as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();
				CheckNumberOfBars();
			}

			return value;
		}
	}
}
