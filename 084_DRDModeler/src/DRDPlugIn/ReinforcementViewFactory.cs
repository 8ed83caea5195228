/*
 * Static helpers that choose, from a CodeType, either an editor control or a property-grid item
 * for long-reinforcement and stirrup end types. The control methods return a separate class for
 * ACI and for EN. The item methods pass every argument unchanged to LongReinfEndTypeDataVMFactory
 * or StirrupEndTypeDataVMFactory, with the same call in both branches. Any other code falls out of
 * its switch and throws NotImplementedException with a resource message.
 */
namespace DRDModeler.DRDPlugIn
{
    using SyneLin.Common;
    using SyneLin.Controls.CssLib;
    using SyneLin.Controls.PropertyGrid;
    using SyneLin.Controls.PropertyGrid.Editors;
    using SyneLin.WsLib;
    using SyneLin.WsLibCssService;
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;

    public class ReinforcementViewFactory
    {
        /// <summary>
        /// Each call returns a new control instance; for example, CodeType.EN yields a fresh
        /// LongReinfEndTypeControlEN, and a code other than ACI or EN reaches the throw.
        /// </summary>
        public static Control CreateLongReinfEndTypeEditorControl(CodeType designCode)
        {
            switch (designCode)
            {
                case CodeType.ACI:
                    return new LongReinfEndTypeControlACI();
                case CodeType.EN:
                    return new LongReinfEndTypeControlEN();
            }
            throw new NotImplementedException(RS.DW9_NotImplementedEditor);
        }

        public static Control CreateStirrupEndTypeEditorControl(CodeType designCode)
        {
            switch (designCode)
            {
                case CodeType.ACI:
                    return new StirrupEndTypeControlACI();
                case CodeType.EN:
                    return new StirrupEndTypeControlEN();
            }
            throw new NotImplementedException(RS.DW9_NotImplementedEditor);
        }

        /// <summary>
        /// The design code here only decides whether a result is produced, since ACI and EN give
        /// the same factory call; an unmatched code throws with the DW17_UnknownState message
        /// rather than the not-implemented one used by the other three methods.
        /// </summary>
        public static IPropertyGridItem CreateLongReinfEndTypeDataPropertyVM(CodeType designCode, DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, IDRDEditorWr context, Action<DataRec> onChanged)
        {
            switch (designCode)
            {
                case CodeType.ACI:
                    return LongReinfEndTypeDataVMFactory.Create(def, data, category, units, context, onChanged);
                case CodeType.EN:
                    return LongReinfEndTypeDataVMFactory.Create(def, data, category, units, context, onChanged);
            }
            throw new NotImplementedException(RS.DW17_UnknownState);
        }

        /// <summary>
        /// As with the long-reinforcement item, ACI and EN both reach
        /// StirrupEndTypeDataVMFactory.Create with identical arguments, and any other code throws.
        /// </summary>
        public static IPropertyGridItem CreateStirrupEndTypeDataPropertyVM(CodeType designCode, DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, IDRDEditorWr context, Action<DataRec> onChanged)
        {
            switch (designCode)
            {
                case CodeType.ACI:
                    return StirrupEndTypeDataVMFactory.Create(def, data, category, units, context, onChanged);
                case CodeType.EN:
                    return StirrupEndTypeDataVMFactory.Create(def, data, category, units, context, onChanged);
            }
            throw new NotImplementedException(RS.DW9_NotImplementedEditor);
        }
    }
}
