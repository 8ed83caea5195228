/*
 * Declares the abstract base for export strategies: each subclass implements Export, which
 * performs one export and reports success as a bool.
 */
using ConModeler.Data;
using SyneLin.ConnectionService.Service;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Result;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using PrideZa.OpenModelLink;
using PrideZa.Plugin;
using PrideZa.TeklaLink;
using PrideZa.TeklaShared.TeklaToIOM;
using Newtonsoft.Json;
using Tekla.Structures.Model;
using Tekla.Structures.Datatype;


namespace SyneLin.TeklaLink
{
	public abstract class ExportStrategy
	{
		public abstract bool Export();
	}
}
