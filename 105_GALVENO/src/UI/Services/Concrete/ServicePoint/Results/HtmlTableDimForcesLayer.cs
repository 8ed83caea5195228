/*
 * Builds the HTML report table of per-layer dimensioning forces for a slab. The constructor stores
 * a list of DimForceTablePresenter rows and the resource dictionary, and Table() pairs those rows
 * with eight column definitions in one SimpleTable.
 */
using System.Collections.Generic;
using System.Windows;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using CI.Common.UnitConverters;
using PrideZa.Translation;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results
{
	public class HtmlTableDimForcesLayer : HtmlTable
	{
		/// <summary>
		/// Held by reference, so Table() shows the list's contents at the time it is called, not at
		/// construction.
		/// </summary>
		IList<DimForceTablePresenter> forces;
		public HtmlTableDimForcesLayer(IList<DimForceTablePresenter> forces, ResourceDictionary resources) : base(resources)
		{
			this.forces = forces;
		}

		#region Overriden HtmlTable Methods

        /// <summary>
        /// Builds a new SimpleTable on each call and changes no state.
        /// </summary>
        public override SimpleTable Table()
        {
			// The first two columns pass null where the other six pass an explanation string, and
			// only those six set IsUlsHeaderHighlighted. N1, N2 and Nd share F_LConverter, the two
			// angle columns share AngleConverter, and z uses PLConverter.
			var columns = new List<TableColumnDefinition>
			{
				new TableColumnDefinition("Surface", Resources.DictionaryConcreteResultsString_surface,new TypeSurfaceConvertor(),null,Resources.DictionaryConcreteResultsString_surfaceExpl),
				new TableColumnDefinition("TypeDir", Resources.DictionaryConcreteResultsString_typeDir,new TypeLayerDirectionConverter(),null,Resources.DictionaryConcreteResultsString_typeDirExpl),
				new TableColumnDefinition("N1", ProtocolHelpersCs.WriteSubscriptValue("n","1"),new  F_LConverter(),Resources.DictionaryConcreteResultsString_n1, IsUlsHeaderHighlighted:true),
				new TableColumnDefinition("N2", ProtocolHelpersCs.WriteSubscriptValue("n","2"),new  F_LConverter(),Resources.DictionaryConcreteResultsString_n2,IsUlsHeaderHighlighted:true),
				new TableColumnDefinition("AngleN1",ProtocolHelpersCs.WriteSubscriptValue("α","n1"),new AngleConverter(),Resources.DictionaryConcreteResultsString_alphan1,IsUlsHeaderHighlighted:true),
				new TableColumnDefinition("Z","z",new  PLConverter(),Resources.DictionaryConcreteResultsString_z, IsUlsHeaderHighlighted:true),
				new TableColumnDefinition("Angle", Resources.DictionaryConcreteResultsString_angle,new AngleConverter(),Resources.DictionaryConcreteResultsString_alphaDir, IsUlsHeaderHighlighted:true),
				new TableColumnDefinition("Nd", ProtocolHelpersCs.WriteSubscriptValue("n",Resources.DictionaryConcreteResultsString_surfaceLow), new  F_LConverter(),Resources.DictionaryConcreteResultsString_nsurface, IsUlsHeaderHighlighted:true),
			};
			return new SimpleTable(forces,columns);
        }

		#endregion
	}
}
