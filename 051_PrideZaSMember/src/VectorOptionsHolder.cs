using SyneLin.Connections.Structure;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="VectorOptions"/> (declared in SerializeExtensions.cs with its field only), given to it as a
	/// static extension member: gives the geometrical model of a steel structure model.
	/// </summary>
	internal static class VectorOptionsHolder
	{
		extension(VectorOptions)
		{
			internal static IGeometricalModel UpdateDirectory(ISteelStructureModel model)
			{
				return model.Geometry;
			}
		}
	}
}
