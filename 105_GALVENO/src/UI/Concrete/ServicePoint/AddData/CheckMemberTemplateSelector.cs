using GALVENO.Services.MemberData.Concrete.GFRP;
using GALVENO.Services.MemberData.Concrete.SIA;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    /// Class for Load Cases Template
    /// </summary>
    public class CheckMemberTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public CheckMemberTemplateSelector()
        {
        }

        /// <summary>
        /// Property for CheckMemberENTemplate
        /// </summary>
        public DataTemplate CheckMemberENTemplate { get; set; }
        /// <summary>
        /// Property for CheckMemberSIATemplate
        /// </summary>
        public DataTemplate CheckMemberSIATemplate { get; set; }        
        /// <summary>
        /// Property for CheckMemberGFRPTemplate
        /// </summary>
        public DataTemplate CheckMemberGFRPTemplate { get; set; }

        /// <summary>
        /// Function for selecting template
        /// </summary>
        /// <param name="item"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // SIA and GFRP member data get their own templates; anything else, including null or
            // other items, gets the EN template.
            if (item != null && item is ConcreteMemberDataVM)
            {
                // SIA is tested first, so data that matches both interfaces uses the SIA template.
                if ((item as ConcreteMemberDataVM).MemberData is IConcreteMemberDataSIA)
                {
                    return CheckMemberSIATemplate;
                }
                else if ((item as ConcreteMemberDataVM).MemberData is IConcreteMemberDataGFRP)
                {
                    return CheckMemberGFRPTemplate;
                }
            }
            return CheckMemberENTemplate;
        }
    }
}
