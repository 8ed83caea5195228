/*
 * Holds one cross-section placed over a span from From to To, with a rotation RotationRx, and
 * raises change notifications through the base SetProperty. The From, To and RotationRx setters
 * also pass OnChanged to SetProperty.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using System;
using GALVENO.UI.Common.Mvvm;

namespace PrideZa.SMember.ViewModels.Structure
{
	internal sealed class ElementViewModel : ViewModelBase
	{
		public ElementViewModel() : base(null)
		{
		}

		private ICrossSection crossSection;

		public ICrossSection CrossSection
		{
			get
			{
				return this.crossSection;
			}
			set
			{
				base.SetProperty<ICrossSection>(ref this.crossSection, value, null);
			}
		}

		private double from;

		public double From
		{
			get
			{
				return this.from;
			}
			set
			{
				bool flag = base.SetProperty<double>(ref this.from, value, new Action(this.OnChanged), null);
			}
		}

		/// <summary>
		/// Length is worked out on each read as To minus From and is not stored. For example, From
		/// 1.5 and To 4.0 give 2.5, and it comes out negative when To is below From.
		/// </summary>
		public double Length
		{
			get
			{
				return this.To - this.From;
			}
		}

		private double rotationRx;

		public double RotationRx
		{
			get
			{
				return this.rotationRx;
			}
			set
			{
				bool flag = base.SetProperty<double>(ref this.rotationRx, value, new Action(this.OnChanged), null);
			}
		}

		private double to;

		public double To
		{
			get
			{
				return this.to;
			}
			set
			{
				bool flag = base.SetProperty<double>(ref this.to, value, new Action(this.OnChanged), null);
			}
		}

		private void OnChanged()
		{
		}
	}
}
