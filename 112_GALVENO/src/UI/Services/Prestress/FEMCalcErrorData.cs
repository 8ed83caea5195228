/*
 * Carries the text of one calculation error, given at construction and changeable afterwards.
 */
using GALVENO.UI.Common.HtmlProtocol;

namespace GALVENO.UI.Services.Prestress
{
    public class FEMCalcErrorData 
    {
       public FEMCalcErrorData(string description)
        {
            Description = description;
        }

        #region Properties
        public string Description { get; set; }

        #endregion

    }
}
