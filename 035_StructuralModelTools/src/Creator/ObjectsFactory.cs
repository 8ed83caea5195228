/*
 * Holds per-type delegate tables and a type set for the factory; each starts null, so any lookup
 * before assignment would throw.
 */
using GALVENO.StructModel.Objects;
using CI.StructuralElements;

using PrideZa.Diagnostics;

using StructuralModelTools.Code;

using System;
using System.Collections.Generic;

namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
	{
		private IDictionary<Type, UserCreatorFunc> userCreators = null;
		private IDictionary<Type, UserConversionFunc> userConversions = null;
		private IDictionary<Type, CheckDataFunc> checkData = null;
		/// <summary>
		/// Static, so every factory instance shares this set.
		/// </summary>
		internal static HashSet<Type> UseFromSMClass= null;
	}
}
