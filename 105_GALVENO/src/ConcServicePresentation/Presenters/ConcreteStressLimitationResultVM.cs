/*
 * Wraps one stress-limitation result for a single load combination, together with the national
 * annex code, and exposes its values as flat read-only properties for one table row. Each getter
 * reads through the wrapped result every time it is called, and nothing is cached. A null result
 * therefore makes every getter throw, but only when it is read. TypeOfCheck is the only derived
 * value.
 */
using System;
namespace GALVENO.ConcServicePresentation.Presenters
{
	public class ConcreteStressLimitationResultVM
	{
		private Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationOneCombiEC2 resSLSStressLimitationOneCombiEC2;
		private Services.Setup.NationalAnnexCode annexCode;
		public ConcreteStressLimitationResultVM(Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationOneCombiEC2 resSLSStressLimitationOneCombiEC2, Services.Setup.NationalAnnexCode annexCode)
		{
			this.resSLSStressLimitationOneCombiEC2 = resSLSStressLimitationOneCombiEC2;
			this.annexCode = annexCode;
		}

		public string TypeOfCheck
		{
			get
			{
				// A new converter is built on each read and given the check type, the combination
				// type and the annex code in that order. The `as string` cast yields null if the
				// converter returns anything other than a string.
				return new UI.Services.Concrete.ServicePoint.Results.Converters.MultiStressLimitationEC2ChekTypeConvertor().Convert(new object[] { resSLSStressLimitationOneCombiEC2.TypeCheck, resSLSStressLimitationOneCombiEC2.CombiType , annexCode }, null, null, null) as string;
			}
		}

		public int PointIndex
		{
			get
			{
				return resSLSStressLimitationOneCombiEC2.ConcreteExtremePoint.PointIndex;
			}
		}

		public double Y
		{
			get
			{
				// Y reads the point's X and Z reads its Y. The section's y and z axes map onto the
				// 2D point's x and y.
				return resSLSStressLimitationOneCombiEC2.ConcreteExtremePoint.Point2D.X;
			}
		}

		public double Z
		{
			get
			{
				return resSLSStressLimitationOneCombiEC2.ConcreteExtremePoint.Point2D.Y;
			}
		}

		public double N
		{
			get
			{
				return resSLSStressLimitationOneCombiEC2.Fd.N;
			}
		}

		public double My
		{
			get
			{
				return resSLSStressLimitationOneCombiEC2.Fd.My;
			}
		}

		public double Mz
		{
			get
			{
				return resSLSStressLimitationOneCombiEC2.Fd.Mz;
			}
		}

		public double Stress
		{
			get
			{
				return resSLSStressLimitationOneCombiEC2.ConcreteExtremePoint.Stress;
			}
		}

		public double LimStress
		{
			get
			{
				return resSLSStressLimitationOneCombiEC2.ConcreteExtremePoint.LimStress;
			}
		}

		public double CheckValue
		{
			get
			{
				return resSLSStressLimitationOneCombiEC2.ConcreteExtremePoint.CheckValue;
			}
		}

		public Results.Checks.CheckResult Result
		{
			get
			{
				return resSLSStressLimitationOneCombiEC2.ConcreteExtremePoint.Result;
			}
		}

	}
}
