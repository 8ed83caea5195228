/*
 * A stored connection design: its own Guid, the Guids of its design set and picture, design code
 * and data, owner and author, load transfer flags, and three boolean state flags.
 */
using PrideZa.ConDesignProposer.Common;
using System;

namespace PrideZa.ConDesignProposer.Common
{
	public interface IConDesignItem
	{
		Guid ConDesignItemId { get; set; }

		Guid ConDesignSetId { get; set; }

		string DesignCode { get; set; }

		ConDesignData DesignData { get; set; }

		string Name { get; set; }

		string OwnerId { get; set; }

		Guid PictureId { get; set; }

		string Version { get; set; }

		string CompanyName { get; set; }

		DateTime Created { get; set; }

		LoadTransferType LoadTransferType { get; set; }

		string AuthorName { get; set; }

		bool Activity { get; set; }

		bool Priority { get; set; }

		bool Imported { get; set; }

	}
}
