using System.Collections.Generic;
using SyneLin.Connections.Structure;
using SyneLin.Connections.Model;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="ComponentStream"/> (declared in Components.cs with its field only), given to it as a
	/// static extension member: gives the members of a geometrical model.
	/// </summary>
	internal static class ComponentStreamHolder
	{
		extension(ComponentStream)
		{
			internal static ICollection<IMemberInSubstructureModel> UpdateDirectory(IGeometricalModel geometry)
			{
				return geometry.MembersInSubstructure;
			}
		}
	}
}
