/*
 * Holds a check result status, a name and a numeric check value; the setters are internal to this
 * assembly.
 */
using GALVENO.Results.Checks;

namespace PrideZa.SMember.ViewModels
{
	internal sealed class ConcreteInfoViewModel
	{
		public CheckResult Status { get; internal set; }

		public string Name { get; internal set; }

		public double CheckValue { get; internal set; }
	}
}
