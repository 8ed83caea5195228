using System;

namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Self-typed static field, unassigned in this file, so always null.
	/// </summary>
	internal sealed class Activator
	{
		protected internal static readonly Activator logCollection;
	}
}
