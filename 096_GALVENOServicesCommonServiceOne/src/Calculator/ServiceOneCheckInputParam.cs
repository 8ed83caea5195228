/*
 * Carries a check's input: the member model items, the loading model item and the service point
 * calculator provider, each set freely through properties.
 */
using GALVENO.Services.Common;
using CI.DataModel;
using GALVENO.StructModel;
using System.Collections.Generic;

namespace GALVENO.Services.Common.ServiceOne.Calculator
{
	public class ServiceOneCheckInputParam : IServiceOneCheckInputParam
	{
		#region IServiceOneCheckInputParam

		public IEnumerable<IModelItem> Members { get; set; }
		public IModelItem Loading { get; set; }
		public IServicePointCalcProvider ServicePointCalcprovider { set; get; }
		
		#endregion
	}
}
