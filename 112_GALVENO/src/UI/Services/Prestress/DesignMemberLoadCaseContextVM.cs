/*
 * Groups part contexts and exposes their load-case information as one item. Every summary property
 * reads only the first context in the list, so later contexts are never consulted. A null or empty
 * list yields an empty string, null or false instead of throwing.
 */
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Loading;

namespace GALVENO.UI.Services.Prestress
{
    public class DesignMemberLoadCaseContextVM
    {
        private IList<DesignMemberLoadCasePartContextVM> lstContext;

        /// <summary>
        /// The list is kept by reference, so later changes to it show through all the properties.
        /// </summary>
        public DesignMemberLoadCaseContextVM(IList<DesignMemberLoadCasePartContextVM> lstContext)
        {
            this.lstContext = lstContext;
        }

        /// <summary>
        /// Returns the list passed to the constructor, which may be null.
        /// </summary>
        public IEnumerable<DesignMemberLoadCasePartContextVM> Contexts => lstContext;

        public string LoadCase
        {
            get
            {
                // Joins the names of the load cases the first context uses. With both set, names A
                // and B give "A, B"; with one set, only its name; with neither, an empty string.
                string ret = string.Empty;
                if (lstContext == null || lstContext.Any() == false)
                {
                    return ret;
                }
                var item = lstContext.First();
                if (item.IsPretensionedLC)
                {
                    ret = item.PretensionedLC.Name;
                }
                if (item.IsPosttensionedLC)
                {
                    if (!string.IsNullOrEmpty(ret))
                    {
                        ret += ", ";
                    }
                    ret += item.PosttensionedLC.Name;
                }
                return ret;
            }
        }

        public ILoadCase PretensionedLC
        {
            get
            {
                if (lstContext == null || lstContext.Any() == false)
                {
                    return null;
                }
                return lstContext.First().PretensionedLC;
            }
        }

        public ILoadCase PosttensionedLC
        {
            get
            {
                if (lstContext == null || lstContext.Any() == false)
                {
                    return null;
                }
                return lstContext.First().PosttensionedLC;
            }
        }

        public bool IsPretensionedLC
        {
            get
            {
                if (lstContext == null || lstContext.Any() == false)
                {
                    return false;
                }
                return lstContext.First().IsPretensionedLC;
            }
        }

        public bool IsPosttensionedLC
        {
            get
            {
                if (lstContext == null || lstContext.Any() == false)
                {
                    return false;
                }
                return lstContext.First().IsPosttensionedLC;
            }
        }
    }
}
