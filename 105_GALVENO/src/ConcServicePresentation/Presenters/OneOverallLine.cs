using CI.Common;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
	/// <summary>
	/// One row of the overall check tables: a single check's kind, check value and outcome, with the
	/// forces of its decisive combination moved to the reference point. The property names are the
	/// tables' column names.
	/// </summary>
	public class OneOverallLine
	{
		public OneOverallLine(IResultCheckBase overall, Point referencePoint)
		{
			this.Check = overall.Check;
			this.CheckValue = overall.CheckValue;
			this.Result = overall.Result;

			// A list of checks gives the forces of its extreme combination, a check of one
			// combination its own; a check without forces leaves the force cells empty. They are
			// moved to the reference point as the result chapters move them (ForceHelper).
			InternalForce fd = overall is IResListChecks list ? list.ExtremeCombi?.Fd : (overall as IResOneCombiBase)?.Fd;
			if (fd != null)
			{
				InternalForce moved = ForceHelper.Move(fd, referencePoint) ?? fd;
				this.Ned = moved.N;
				this.Myed = moved.My;
				this.Mzed = moved.Mz;
				this.Ved = moved.Qz;
				this.Ted = moved.Mx;
			}
		}

		public CalculationType Check { get; }

		public double? Ned { get; }

		public double? Myed { get; }

		public double? Mzed { get; }

		/// <summary>Gets the shear force Vz.</summary>
		public double? Ved { get; }

		/// <summary>Gets the torsion moment Mx.</summary>
		public double? Ted { get; }

		public double CheckValue { get; }

		public GALVENO.Results.Checks.CheckResult Result { get; }
	}
}
