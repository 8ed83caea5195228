/*
 * Declares the editing operations of IConnectionEditorWr; unlike the DAL, these return their
 * results directly rather than through callbacks.
 */
using ConModeler.ConnectionPlugIn.DataContract;
using SyneLin.Common;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssClient;
using System;

namespace ConModeler.ConnectionPlugIn
{
    public partial interface IConnectionEditorWr
    {
        /// <summary>
        /// Returns an int id, the same type that UpdateCrossSectionProperty takes as cssId.
        /// </summary>
        int AddCrossSection(CrossSectionData css);

        void UpdateCrossSectionProperty(int cssId, SyneLin.WsLib.LibItemData property);

        MaterialMprlData GetDefaultMaterial(MaterialType prefered);

        int AddMaterial(MaterialMprlData mat, Boolean isRecorder);

        IConnectionEditorDAL Dal { get; }

        void ChangeBoltAssembly(int baId, BoltAssemblyData dt);
        int AddBoltAssembly(BoltAssemblyDataWr dt);
    }
}
