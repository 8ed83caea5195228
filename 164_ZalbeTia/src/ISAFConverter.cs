/*
 * Declares three ways to turn a SAFModel into a ModelBIM: connections only, members only, or a
 * given list of items.
 */
using PrideZa.BimImporter;
using PrideZa.BimApi;
using PrideZa.Plugin;
using PrideZa.SAF2IOM.BimApi;
using System.Collections.Generic;

namespace ZalbeTia
{
	internal interface ISAFConverter
	{
		ModelBIM ImportConnections(SAFModel model);

		ModelBIM ImportMember(SAFModel model);

		ModelBIM Import(SAFModel model, List<BIMItemId> items);
	}
}
