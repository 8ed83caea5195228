/*
 * Summarises one cross-section across a set of members. The constructor runs CalcValues, which
 * totals the length of every element whose begin section matches and keeps the member with the
 * highest positive check value. Weight and painting surface are then derived from that length, and
 * the check properties read through the kept member, which is dropped if any matching member lacks
 * results.
 */
using CI.Common;
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using System.Collections;
using System.Collections.Generic;
using CI.Geometry3D;

namespace GALVENO.UI.StructModel
{
	public class CSSInProjectViewModel : NotifyPropertyChangedImpl
	{
		private double maxCheck;
		private bool cssIsCalculated;
		private double length;
		private double weight;
		private ICrossSection crossSection;
		private double paintingSurface;
		private IMember1DViewModel member1DViewModel;

		public CSSInProjectViewModel(IContainerStorage containerStorage, ICrossSection crossSection, IList<IMember1DViewModel> lst)
		{
			this.crossSection = crossSection;
			this.CalcValues(containerStorage, lst);
		}

		public ICrossSection CrossSection
		{
			get { return this.crossSection; }
		}

		public string Name
		{
			get { return this.CrossSection.Name; }
		}

		/// <summary>
		/// Takes the material of the first component only.
		/// </summary>
		public string MatName
		{
			get { return this.CrossSection.Components.Items[0].Material.Name; }
		}

		public double Length
		{
			get { return this.length; }
		}

		public double Weight
		{
			get { return this.weight; }
		}

		public double PaintingSurface
		{
			get { return this.paintingSurface; }
		}

		public double CSSCheckValue
		{
			// Zero whenever CalcValues kept no member.
			get
			{
				if (this.member1DViewModel != null && this.member1DViewModel.BeamCheck != null && this.member1DViewModel.BeamCheck.Results != null)
				{
					return this.member1DViewModel.BeamCheck.Results.CheckValue;
				}

				return 0;
			}
		}

		public bool CSSIsCalculated
		{
			get
			{
				if (this.member1DViewModel == null || this.member1DViewModel.BeamCheck == null || this.member1DViewModel.BeamCheck.Results == null)
				{
					return false;
				}

				return true;
			}
		}

		/// <summary>
		/// Resets every total first, so it can be called again to recompute. Each entry's BeamCheck
		/// is read directly, and entries whose Beam isn't an IMember1D are skipped.
		/// </summary>
		public void CalcValues(IContainerStorage containerStorage, IList<IMember1DViewModel> lst)
		{
			this.maxCheck = 0;
			this.member1DViewModel = null;
			this.cssIsCalculated = true;
			bool positiveLength = false;
			this.length = 0;
			double? surface = null;
			double? mass = null;
			this.weight = 0;

			foreach (var member in lst)
			{
				IMember1D m = member.BeamCheck.Beam as IMember1D;
				if (m != null)
				{
					foreach (var element1D in m.Elements1D)
					{
						// Only the begin cross-section is compared, by Id, so an element whose end
						// section differs still counts.
						if (element1D.CrossSectionBegin.Id == this.CrossSection.Id)
						{
							positiveLength = true;

							if (surface == null)
							{
								surface = element1D.CrossSectionBegin.Components.Items[0].Material.UnitMass * element1D.CrossSectionBegin.CssCharact.A;
							}
							this.length += element1D.LineSegment.GetLength();

							if (mass == null)
							{
								mass = element1D.CrossSectionBegin.CssCharact.PaintingSurface;
							}
							
							positiveLength = true;

							if (member.BeamCheck.Results == null)
							{

								this.cssIsCalculated = false;
							}
							else
							{
								// maxCheck starts at 0, so only a strictly positive check value
								// selects a member, and on a tie the earlier member stays.
								if (this.maxCheck < member.BeamCheck.CheckValue)
								{
									this.member1DViewModel = member;
									this.maxCheck = member.BeamCheck.CheckValue;
								}
							}
						}
					}
				}
			}


			// Example: unit mass 7850 times area 0.002 gives 15.7 per unit length, and over a
			// total length of 10 that is 157.
			this.weight = (this.CrossSection.Components.Items[0].Material.UnitMass * this.CrossSection.CssCharact.A) * this.length;
			this.paintingSurface = (this.CrossSection.CssCharact.PaintingSurface) * this.length;

			if (!positiveLength)
			{
				this.cssIsCalculated = false;
			}

			// Clearing the member makes CSSIsCalculated false and CSSCheckValue 0, even if other
			// members had results.
			if (!this.cssIsCalculated)
			{
				this.member1DViewModel = null;
			}
		}
	}
}
