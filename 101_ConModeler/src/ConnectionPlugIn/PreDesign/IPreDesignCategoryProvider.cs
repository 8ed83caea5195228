/*
 * Returns the pre-design categories for a given connection command Guid.
 */
using SyneLin.Connections.PDesign;
using System;
using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn.PreDesign
{
    internal interface IPreDesignCategoryProvider
    {
        IList<Category> GetCategories(Guid connectionCommandGuid);
    }
}
