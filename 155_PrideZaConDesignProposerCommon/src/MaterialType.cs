/*
 * Flags; values are powers of two, so Steel | Concrete gives 5.
 */
using System;

namespace PrideZa.ConDesignProposer.Common
{
	[Flags]
	public enum MaterialType
	{
		None = 0,
		Steel = 1,
		Timber = 2,
		Concrete = 4,
	}
}
