using System;
using System.Collections.Generic;
using CI.Common;
using GALVENO.StructModel.Structure;

namespace PrideZa.SMember.Service.RCS
{
	/// <summary>
	/// Contains forces for a <see cref="IMember1D"/>
	/// </summary>
	internal class Member1DResult
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="member">Member the results belong to</param>
		internal Member1DResult(IMember1D member)
		{
			this.Member = member;
			// One entry per element of the member, in the order of Member.Elements1D.
			this.ElementResults = new List<Tuple<IElement1D, IList<Tuple<double, InternalForce>>>>();
		}

		/// <summary>
		/// Gets a <see cref="IMember1D"/>.
		/// </summary>
		internal IMember1D Member { get; private set; }

		/// <summary>
		/// Gets a list of results of <see cref="IMember1D"/> elements
		/// </summary>
		internal IList<Tuple<IElement1D, IList<Tuple<double, InternalForce>>>> ElementResults { get; private set; }
	}
}
