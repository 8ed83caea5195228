/*
 * Declares a data-access contract for looking up tables, their elements, element data and plate
 * thickness values, mostly through methods that deliver results to a callback, with synchronous
 * variants for elements and plate thickness.
 */
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;

namespace SyneLin.WsLibCssClient.Mprl
{
    /// <summary>
    /// Extends IDisposable, so whoever creates an implementation should dispose it when finished.
    /// </summary>
    public interface IDalMprl : IDisposable
    {
        void GetElements(Guid tableId, Action<List<string>> callback);
        List<string> GetElementsSync(Guid tableId);
        /// <summary>
        /// Each table query takes a filter string and hands a list of MprlTableInfo to its
        /// callback.
        /// </summary>
        void GetCssTables(string filter, Action<List<MprlTableInfo>> callback);
        void GetMaterialTables(string filter, Action<List<MprlTableInfo>> callback);
        void GetPlateThicknessTables(string filter, Action<List<MprlTableInfo>> callback);
        /// <summary>
        /// Thickness is looked up by plate name alone, without a table id.
        /// </summary>
        void GetPlateThickness(string plateName, Action<double> callback);
        double GetPlateThicknessSync(string plateName);
        void GetMaterialPrestressTables(string filter, Action<List<MprlTableInfo>> callback);
        void GetFastenerTables(string filter, Action<List<MprlTableInfo>> callback);
        /// <summary>
        /// Element data arrives as a raw byte array.
        /// </summary>
        void GetMprlElementData(Guid tableID, string elementName, Action<byte[]> callback);
        void GetTableInfoListAsync(string filter, Action<List<MprlTableInfo>> callback);
        void GetTableFileAsync(Guid tableId, string elementName, Action<byte[]> callback);
        void GetTableResultAsync(string elementName, Action<double> callback);
    }
}
