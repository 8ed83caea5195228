/*
 * Keeps a tendon layer (ReinfBarLayer) and its duct layer (TendonDuctLayer) in step while the user
 * edits them as one uniform layer. Each edit to bar count, diameter, material, line endpoints or
 * cover is written to both layers. Where an edit can change a count, CheckNumberOfBars then pulls
 * the displayed NumberOfBars back to the smaller of the two layer counts. The full constructor
 * loads the duct first, then the tendon data. This ensures TendonDuctLayer, the duct diameter and
 * the duct material already exist when the tendon layer is initialized.
 */
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.StructModel.Libraries;
using System;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
	public class CssUniformTendonAndDuctLayersVMData : CssUniformTendonLayerVMData
	{
		public CssUniformTendonAndDuctLayersVMData(bool fromTD, IMprlItemToProjectControl mprlControler)
			: base(fromTD, mprlControler)
		{
		}

		public CssUniformTendonAndDuctLayersVMData(IReinforcedSection reinfSection, IReinfBarsGroupBase dataTendon, IReinfBarsGroupBase dataDuct, int id, bool fromTD, IMprlItemToProjectControl mprlControler)
			: base(fromTD, mprlControler)
		{
			ReinfSection = reinfSection;
			// Must run before Initialize so the duct layer is set when the tendon layer's data
			// goes through this class's overrides.
			InitializeDuct(dataDuct);
			Initialize(dataTendon, id);
		}

		/// <summary>
		/// Passes straight through to the tendon-layer initialization; the duct part is handled
		/// separately in InitializeDuct.
		/// </summary>
		protected override void Initialize(IReinfBarsGroupBase data, int id)
		{
			base.Initialize(data, id);
		}

		/// <summary>
		/// The duct layer receives the new count first. The tendon layer then copies whatever count
		/// the duct layer holds, so both layers end equal. For example, newNumber 5 gives duct 5,
		/// tendon 5, and the method returns 5.
		/// </summary>
		protected override int SetNumberOfBarsInLayer(int newNumber)
		{
			TendonDuctLayer.NumberOfBars = newNumber;
			ReinfBarLayer.NumberOfBars = TendonDuctLayer.NumberOfBars;
			return ReinfBarLayer.NumberOfBars;
		}

		protected override void CheckNumberOfBars()
		{
			// Runs only when the displayed count disagrees with either layer. It then takes the
			// smaller count: with tendon 6, duct 4 and displayed 6, NumberOfBars becomes 4.
			if (NumberOfBars != ReinfBarLayer.NumberOfBars || NumberOfBars != TendonDuctLayer.NumberOfBars)
			{
				NumberOfBars = Math.Min(ReinfBarLayer.NumberOfBars, TendonDuctLayer.NumberOfBars);
			}
		}

        /// <summary>
        /// Sets the tendon diameter. The duct is only ever enlarged to keep it at least as wide as
        /// the tendon, never shrunk. For example, with duct 60, a value of 70 raises the duct to
        /// 70, while a value of 40 leaves it at 60.
        /// </summary>
        protected override double UpdateDiameter(double value)
		{
			DiameterDuct = Math.Max(DiameterDuct, value);
			((IReinfBarsGroupUniform)ReinfBarLayer).BarsDiameter = value;
			// Re-syncs the displayed count with both layers after the diameter change.
			CheckNumberOfBars();
			return value;
		}

		/// <summary>
		/// Writes the type to each tendon bar and to the layer's uniform setting. Bars that are not
		/// ITendonBar are skipped.
		/// </summary>
		protected override void UpdatePrestressReinforcementType(FatigueTypeOfPrestressingSteel value)
		{
			foreach (IReinfBarBase item in ReinfBarLayer.Bars)
			{
				if (item is ITendonBar)
				{
					(item as ITendonBar).PrestressReinforcementType = value;
				}
			}
			((ITendonLayerUniform)ReinfBarLayer).PrestressReinforcementType = value;
		}

		/// <summary>
		/// Clamps the duct diameter so it is never below the tendon Diameter. With Diameter 15.2, a
		/// request of 10 stores and returns 15.2, so the caller sees the clamped value.
		/// </summary>
		protected override double UpdateDiameterDuct(double value)
		{
			value = Math.Max(value, Diameter);
			((IReinfBarsGroupUniform)TendonDuctLayer).BarsDiameter = value;
			CheckNumberOfBars();
			return value;
		}

		/// <summary>
		/// Sets the material through whichever duct interface the layer implements. If it
		/// implements neither, nothing changes.
		/// </summary>
		protected override void UpdateMaterialDuct(MaterialDuct value)
		{
			if (TendonDuctLayer is ITendonDuctLayer)
			{
				(TendonDuctLayer as ITendonDuctLayer).MaterialDuct = value;
			}
			else if (TendonDuctLayer is ITendonDuctLayerUniform)
			{
				(TendonDuctLayer as ITendonDuctLayerUniform).MaterialDuct = value;
			}
		}

		/// <summary>
		/// Acts only when both layers are placed along a line. Otherwise the call is ignored.
		/// </summary>
		protected override void SetInputBarPosition(double x, double y)
		{
			if (ReinfBarLayer.TypeInputPosition is BarTypePosLayerInLine && TendonDuctLayer.TypeInputPosition is BarTypePosLayerInLine)
			{
				// A start point of this type takes an input point and yields an OutPoint. The
				// centre shown is read back from the duct's OutPoint, after InpPoint is set, not
				// from the raw x and y.
				if ((TendonDuctLayer.TypeInputPosition as BarTypePosLayerInLine).BegPoint is ReinfSectPointCssVert)
				{
					ReinfSectPointCssVert reinfSectPointCssVert  = (TendonDuctLayer.TypeInputPosition as BarTypePosLayerInLine).BegPoint as ReinfSectPointCssVert;
					reinfSectPointCssVert.InpPoint = (new System.Windows.Point(x, y));
					(TendonDuctLayer as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();
					CentreX = reinfSectPointCssVert.OutPoint.X;
					CentreY = reinfSectPointCssVert.OutPoint.Y;

					// The tendon layer's start point is moved to the same input point only if it
					// is of the same point type.
					if ((ReinfBarLayer.TypeInputPosition as BarTypePosLayerInLine).BegPoint is ReinfSectPointCssVert)
					{
						reinfSectPointCssVert = (ReinfBarLayer.TypeInputPosition as BarTypePosLayerInLine).BegPoint as ReinfSectPointCssVert;
						reinfSectPointCssVert.InpPoint = (new System.Windows.Point(x, y));
						(ReinfBarLayer as IReinfBarsGroupUniform as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();
					}
					CheckNumberOfBars();
				}
				else
				{
					// For any other start-point type, only the duct layer goes through the base
					// positioning overload.
					SetInputBarPosition(x, y, TendonDuctLayer);
				}
			}
		}

		/// <summary>
		/// Mirrors SetInputBarPosition for the line's end point. It updates CentreXEnd and
		/// CentreYEnd from the duct's resolved OutPoint.
		/// </summary>
		protected override void SetEndInputBarPosition(double x, double y)
		{
			if (ReinfBarLayer.TypeInputPosition is BarTypePosLayerInLine && TendonDuctLayer.TypeInputPosition is BarTypePosLayerInLine)
			{
				if ((TendonDuctLayer.TypeInputPosition as BarTypePosLayerInLine).EndPoint is ReinfSectPointCssVert)
				{
					ReinfSectPointCssVert reinfSectPointCssVert = (TendonDuctLayer.TypeInputPosition as BarTypePosLayerInLine).EndPoint as ReinfSectPointCssVert;
					reinfSectPointCssVert.InpPoint = (new System.Windows.Point(x, y));
					(TendonDuctLayer as IReinfBarsGroupUniform as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();
					CentreXEnd = reinfSectPointCssVert.OutPoint.X;
					CentreYEnd = reinfSectPointCssVert.OutPoint.Y;

					if ((ReinfBarLayer.TypeInputPosition as BarTypePosLayerInLine).EndPoint is ReinfSectPointCssVert)
					{
						reinfSectPointCssVert = (ReinfBarLayer.TypeInputPosition as BarTypePosLayerInLine).EndPoint as ReinfSectPointCssVert;
						reinfSectPointCssVert.InpPoint = (new System.Windows.Point(x, y));
						(ReinfBarLayer as IReinfBarsGroupUniform as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();
					}
					CheckNumberOfBars();
				}
				else
				{
					// Non-vertex end points fall back to the base overload for the duct layer
					// only.
					SetEndInputBarPosition(x, y, TendonDuctLayer);
				}
			}
		}

		/// <summary>
		/// Changes the edge cover only when both layers use the same one of three edge-placement
		/// types. Each layer gets the value and its own change event, then the counts are
		/// reconciled. If the types do not match, nothing changes, but the value is still returned.
		/// </summary>
		protected override double SetEdgeCoverLayer(double value)
		{
			if (TendonDuctLayer.TypeInputPosition is BarTypePosLayerOnCssEdgeInclCover && ReinfBarLayer.TypeInputPosition is BarTypePosLayerOnCssEdgeInclCover)
			{
				(TendonDuctLayer.TypeInputPosition as BarTypePosLayerOnCssEdgeInclCover).EdgeCover = value;
				(TendonDuctLayer as IReinfBarsGroupUniform as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();

				(ReinfBarLayer.TypeInputPosition as BarTypePosLayerOnCssEdgeInclCover).EdgeCover = value;
				(ReinfBarLayer as IReinfBarsGroupUniform as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();
				CheckNumberOfBars();
			}
			else if (TendonDuctLayer.TypeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover && ReinfBarLayer.TypeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover)
			{
				(TendonDuctLayer.TypeInputPosition as BarTypePosLayerOnPureCssEdgeInclCover).EdgeCover = value;
				(TendonDuctLayer as IReinfBarsGroupUniform as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();

				(ReinfBarLayer.TypeInputPosition as BarTypePosLayerOnPureCssEdgeInclCover).EdgeCover = value;
				(ReinfBarLayer as IReinfBarsGroupUniform as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();
				CheckNumberOfBars();
			}
			else if (TendonDuctLayer.TypeInputPosition is BarTypePosLayerOnCssArcEdge && ReinfBarLayer.TypeInputPosition is BarTypePosLayerOnCssArcEdge)
			{
				(TendonDuctLayer.TypeInputPosition as BarTypePosLayerOnCssArcEdge).EdgeCover = value;
				(TendonDuctLayer as IReinfBarsGroupUniform as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();

				(ReinfBarLayer.TypeInputPosition as BarTypePosLayerOnCssArcEdge).EdgeCover = value;
				(ReinfBarLayer as IReinfBarsGroupUniform as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();

				CheckNumberOfBars();
			}
			return value;
		}

		/// <summary>
		/// Same pattern as SetEdgeCoverLayer, but only two placement types carry a left cover. The
		/// arc-edge type is not handled here.
		/// </summary>
		protected override double SetLeftCoverLayer(double value)
		{
			if (TendonDuctLayer.TypeInputPosition is BarTypePosLayerOnCssEdgeInclCover && ReinfBarLayer.TypeInputPosition is BarTypePosLayerOnCssEdgeInclCover)
			{
				(TendonDuctLayer.TypeInputPosition as BarTypePosLayerOnCssEdgeInclCover).LeftCover = value;
				(TendonDuctLayer as IReinfBarsGroupUniform as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();

				(ReinfBarLayer.TypeInputPosition as BarTypePosLayerOnCssEdgeInclCover).LeftCover = value;
				(ReinfBarLayer as IReinfBarsGroupUniform as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();

				CheckNumberOfBars();
			}
			else if (TendonDuctLayer.TypeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover && ReinfBarLayer.TypeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover)
			{
				(TendonDuctLayer.TypeInputPosition as BarTypePosLayerOnPureCssEdgeInclCover).LeftCover = value;
				(TendonDuctLayer as IReinfBarsGroupUniform as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();

				(ReinfBarLayer.TypeInputPosition as BarTypePosLayerOnPureCssEdgeInclCover).LeftCover = value;
				(ReinfBarLayer as IReinfBarsGroupUniform as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();

				CheckNumberOfBars();
			}
			return value;
		}

		/// <summary>
		/// Right-cover counterpart of SetLeftCoverLayer, with the same two placement types and the
		/// same no-op when the layers differ.
		/// </summary>
		protected override double SetRightCoverLayer(double value)
		{
			if (TendonDuctLayer.TypeInputPosition is BarTypePosLayerOnCssEdgeInclCover && ReinfBarLayer.TypeInputPosition is BarTypePosLayerOnCssEdgeInclCover)
			{
				(TendonDuctLayer.TypeInputPosition as BarTypePosLayerOnCssEdgeInclCover).RightCover = value;
				(TendonDuctLayer as IReinfBarsGroupUniform as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();

				(ReinfBarLayer.TypeInputPosition as BarTypePosLayerOnCssEdgeInclCover).RightCover = value;
				(ReinfBarLayer as IReinfBarsGroupUniform as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();

				CheckNumberOfBars();
			}
			else if (TendonDuctLayer.TypeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover && ReinfBarLayer.TypeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover)
			{
				(TendonDuctLayer.TypeInputPosition as BarTypePosLayerOnPureCssEdgeInclCover).RightCover = value;
				(TendonDuctLayer as IReinfBarsGroupUniform as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();

				(ReinfBarLayer.TypeInputPosition as BarTypePosLayerOnPureCssEdgeInclCover).RightCover = value;
				(ReinfBarLayer as IReinfBarsGroupUniform as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();

				CheckNumberOfBars();
			}
			return value;
		}

		/// <summary>
		/// Expects the duct data to be a TendonDuctLayerUniform. Its bar diameter becomes the duct
		/// diameter, and its MaterialDuct becomes the duct material.
		/// </summary>
		private void InitializeDuct(IReinfBarsGroupBase data)
		{
			TendonDuctLayer = data;
			InitializeTendonDuct((TendonDuctLayer as TendonDuctLayerUniform).BarsDiameter);
			InitializeTendonDuctMaterial((data as TendonDuctLayerUniform).MaterialDuct);
		}
	}
}
