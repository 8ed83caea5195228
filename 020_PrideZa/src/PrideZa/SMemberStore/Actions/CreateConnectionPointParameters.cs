/*
 * Plain settable inputs that AddConnectionPointAction hands unchanged to the service's
 * AddConnectionPoint call; nothing here validates them.
 */
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using SyneLin;
using PrideZa.Store.Model;
using PrideZa.SMemberStore.States;

namespace PrideZa.SMemberStore.Actions
{
	public sealed class CreateConnectionPointParameters
	{
		public int DesignMemberId { get; set; }

		public bool IsRelative { get; set; }

		public double Position { get; set; }

		public IIdeaProject Project { get; set; }

		public ISubStructureGeometry SubStructureGeometry { get; set; }
	}
}
