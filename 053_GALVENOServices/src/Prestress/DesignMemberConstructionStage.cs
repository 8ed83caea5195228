using System;
using System.Collections.Generic;
using CI.DataModel;
using GALVENO.StructModel.Loading;
using SyneLin.StructModel.Libraries.ConstructionStage;

namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// A construction stage of a prestressed design member, made by
	/// <see cref="GALVENO.Services.Common.CheckMemberFactory.CreateDesignMemberConstructionStage"/>.
	/// </summary>
	[Serializable]
	public class DesignMemberConstructionStage : ElementBase, IDesignMemberConstructionStage
	{
		public DesignMemberConstructionStage(IConstructionStage stage)
		{
			this.Stage = stage;
		}

		public IConstructionStage Stage { get; }

		public IList<ICombiInput> Combinations { get; } = new List<ICombiInput>();
	}
}
