/*
 * Declares read-only Name and Content strings plus a DesignGroup typed as ICheckMember.
 */
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.StructModel.HtmlProtocol.Tables
{
    public interface IDGViewModel
 	{
        string Name { get; }
        string Content { get; }
        ICheckMember DesignGroup { get; }
    }
}
