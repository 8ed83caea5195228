/*
 * Exposes a list of button definitions for a view model to supply.
 */
using System.Collections.Generic;

namespace GALVENO.UI.Services
{

    public interface IExtendedDialogVM
    {
        IList<ButtonDefinition> ButtonsDefinition { get; }
    }
}
