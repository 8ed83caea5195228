/*
 * Holds one direction's geometric-imperfection values for a table row, copying them from the
 * result and turning three of the moments into display strings with BendMomentConverter. When the
 * result is not an IResGeomImperfectionEc2OneDir, null included, every number is NaN and the
 * moment strings are empty.
 */
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using PrideZa.Translation;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using System;
using System.Windows;
using System.Windows.Controls;
using CI.Common.UnitConverters;

namespace GALVENO.ConcServicePresentation.Presenters
{
	internal class HtmlTableResRecalcForcesSLSColumnVM
	{
		/// <summary>
		/// Passed as the converter parameter, such as "My" or "Mz".
		/// </summary>
		private string momentConstant;
		internal HtmlTableResRecalcForcesSLSColumnVM(IResultCheckBase result, string momentConstant)
		{
			this.momentConstant = momentConstant;
			// The "as" cast yields null for a null result or any other type, which sends the
			// constructor to the NaN branch.
			IResGeomImperfectionEc2OneDir tmpResult = result as IResGeomImperfectionEc2OneDir;
			if (tmpResult != null)
			{
				this.Ned = tmpResult.Ned;
				this.M0ed = tmpResult.M0ed;
				this.Med1 = tmpResult.Med1;
				this.Mi = tmpResult.Mi;
				this.Ecc11 = tmpResult.Ecc11;
				this.Ecci = tmpResult.Ecci;
				this.EccTot1i = tmpResult.EccTot1i;
			}
			else
			{
				this.Ned = double.NaN;
				this.M0ed = double.NaN;
				this.Med1 = double.NaN;
				this.Mi = double.NaN;
				this.Ecc11 = double.NaN;
				this.Ecci = double.NaN;
				this.EccTot1i = double.NaN;
			}
		}

		internal string Axis { get; set; }

		internal double Ned { get; set; }

		internal double M0ed { get; set; }
		internal string M0edS
		{
			get
			{
				if (double.IsNaN(this.M0ed))
				{
					return string.Empty;
				}
				// Called with target type double and a null culture; a new converter is created on
				// each read.
				return (string)new BendMomentConverter().Convert(M0ed, typeof(double), this.momentConstant, null);
			}
		}

		internal double Med1 { get; set; }

		internal string Med1S
		{
			get
			{
				if (double.IsNaN(this.Med1))
				{
					return string.Empty;
				}
				return (string)new BendMomentConverter().Convert(Med1, typeof(double), this.momentConstant, null);
			}
		}

		internal double Mi { get; set; }

		internal string MiS
		{
			get
			{
				if (double.IsNaN(this.Mi))
				{
					return string.Empty;
				}
				return (string)new BendMomentConverter().Convert(Mi, typeof(double), this.momentConstant, null);
			}
		}

		/// <summary>
		/// The eccentricities stay numeric; the table's PLConverter formats them.
		/// </summary>
		internal double Ecc11 { get; set; }

		internal double Ecci { get; set; }

		internal double EccTot1i { get; set; }
	}
}
