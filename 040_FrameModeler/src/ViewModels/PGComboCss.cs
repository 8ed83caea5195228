/*
 * A property-grid combo entry that, when the grid asks for an editor, supplies one whose buttons
 * call back into the stored haunch view model to open its edit or add dialog, passing the begin
 * flag given at construction.
 */
using System;
using System.Collections.Generic;
using FrameModeler.ViewModels;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsLibCssClient;

namespace FrameModeler.ViewModels
{
    class PGComboCss : PGCombo, IPropertyGridEditorService
    {
        public PGComboCss(string name, IEnumerable<Object> items, HaunchVM haunch, bool begin) : base(name, haunch, items)
        {
            myHaunch = haunch;
            myBegin = begin;
        }
        private HaunchVM myHaunch;
        private bool myBegin;
        #region Implementation of IPropertyGridEditorService

        ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
        {
            return new PGComboCssEditor(label, pgItem, PGComboCssEditor.ButtonFlag.All, (arg) =>
            {
                // With no haunch, button presses do nothing.
                if (myHaunch == null) return;
                // Any argument other than "Edit" or "Add" is ignored.
                switch (arg)
                {
                    case "Edit":
                        myHaunch.EditCssDlg(myBegin);
                        break;
                    case "Add":
                        myHaunch.AddCssDlg(myBegin);
                        break;
                }
            });
        }
        #endregion
    }
}
