namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A short piece of a member's cross-section welded onto it, made of plates of its own.
	/// </summary>
	public class BeamSegmentStub : CompoundConnectionPart, IBeamSegmentStub
	{
		public BeamSegmentStub(IConnectedBeam parentBeam, ICompoundPartFactory factory = null)
			: base(factory)
		{
			ParentBeam = parentBeam;
		}

		public IConnectedBeam ParentBeam { get; }

		/// <summary>True when the stub is taken as separate plates rather than one member.</summary>
		public bool IsExplodedToPlates { get; set; }
	}
}
