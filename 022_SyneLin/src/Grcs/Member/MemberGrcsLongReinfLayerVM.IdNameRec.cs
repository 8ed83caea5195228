/*
 * Adds helpers to the view model. One turns which layer properties are filled in into a single
 * number, one asks the editor document to rebuild when told to, and one is a small record pairing
 * an integer id with a name.
 */
using SyneLin.Common.Math;
using SyneLin.WsBase;
using SyneLin.WsLibCssService;
using SyneLin.WsBase.Async;
using SyneLin.WsLibCssClient.GrcsTable;
using SyneLin.Common.Diagnostics;
using CI.SceneDrw;
using CI.SceneDrw.Aux;
using CI.SceneDrw.WinForms_Aux;
using SyneLin.Controls.PropertyGrid;
using SyneLin.Controls.PropertyGrid.Uc2;
using System.Windows.Threading;
using SyneLin.Common;
using SyneLin.Controls.Input;
using CI.SceneDrw3;
using SyneLin.WsApplication.Diagnostics;
using SyneLin.Setup.Conversion;
using SyneLin.WsLibCssClient.Report;
using SyneLin.Common.IO;
using CI.SceneDrw.Units;
using CI.SceneDrw3.Conrec;
using SyneLin.Setup.Enums;
using W2D = CI.SceneDrw.Scene2D;
using SyneLin.WebApiCommon.Models;
using SyneLin.WsBase.CommandGroup;
using Prism.Commands;
using SyneLin.WsApplication.VisualElements;
using CI.SceneDrw3.Aux;
using SyneLin.Translation;

namespace SyneLin.Grcs.Member
{
    public partial class MemberGrcsLongReinfLayerVM : DiViewModel<GrcsLongReinfLayerWr>, IPGViewModelAndImage
    {
        /// <summary>
        /// Checks PropFace, PropEdge, PropCorner, SPropFace and SPropEdge in that order and returns
        /// 5 down to 1 for the first one that is not empty. For example, a non-empty PropFace gives
        /// 5 whatever the others hold, and all five empty gives 0.
        /// </summary>
        private int LastNonEmptyLayerSetting()
        {
            if (!PropFace.IsEmpty())
            {
                return 5;
            }
            else if (!PropEdge.IsEmpty())
            {
                return 4;
            }
            else if (!PropCorner.IsEmpty())
            {
                return 3;
            }
            else if (!SPropFace.IsEmpty())
            {
                return 2;
            }
            else if (!SPropEdge.IsEmpty())
            {
                return 1;
            }
            return 0;
        }

        private void UpdateEditorState(bool b)
        {
            // A false argument does nothing; only true rebuilds, passing false and null.
            if (b)
            {
                myEditorVM.Doc.RebuildCommand(false, null);
            }
        }

        public class IdNameRec
        {
            /// <summary>
            /// Set only in the constructor, while Id is a public field that callers can change
            /// later.
            /// </summary>
            private readonly string Name;
            public int Id;
            public IdNameRec(int id, string name)
            {
                Name = name;
                Id = id;
            }
            /// <summary>
            /// Returns only the name, so wherever the record is shown as text, the Id does not
            /// appear.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
        }

    }
}
