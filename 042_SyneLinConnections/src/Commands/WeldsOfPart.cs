using System.Collections.Generic;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
	/// <summary>
	/// The welds that an operation made on a part, as <see cref="ConnectedBeamTools.GetWeldsForOperationAndMember"/>
	/// gives them: first those on a member's web (or all of them), then the others. The commands read the
	/// first list as Item1, welds, webWelds, Web or WebWelds, and the second as Item2, flangeWelds, NotWeb or FlangeWelds.
	/// </summary>
	public struct WeldsOfPart
	{
		public WeldsOfPart(List<IWeld> welds, List<IWeld> flangeWelds)
		{
			this.Item1 = welds;
			this.Item2 = flangeWelds;
		}

		public List<IWeld> Item1 { get; }

		public List<IWeld> Item2 { get; }

		public List<IWeld> welds => this.Item1;

		public List<IWeld> webWelds => this.Item1;

		public List<IWeld> Web => this.Item1;

		public List<IWeld> WebWelds => this.Item1;

		public List<IWeld> flangeWelds => this.Item2;

		public List<IWeld> NotWeb => this.Item2;

		public List<IWeld> FlangeWelds => this.Item2;

		public void Deconstruct(out List<IWeld> first, out List<IWeld> second)
		{
			first = this.Item1;
			second = this.Item2;
		}

		public static implicit operator (IEnumerable<IWeld>, IEnumerable<IWeld>)(WeldsOfPart welds)
		{
			return (welds.Item1, welds.Item2);
		}
	}
}
