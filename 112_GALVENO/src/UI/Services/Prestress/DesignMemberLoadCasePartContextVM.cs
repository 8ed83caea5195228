/*
 * Wraps a DesignMemberStageContext and exposes its stage, members, name and load cases as
 * read-only properties. Each value is read from the wrapped context on every access.
 */
using System.Collections.Generic;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.StructModel.Loading;
using SyneLin.StructModel.Libraries.ConstructionStage;
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.Services.Prestress
{
    public class DesignMemberLoadCasePartContextVM
    {
        private DesignMemberStageContext stageContext;

        public DesignMemberLoadCasePartContextVM()
        {
            // The parameterless constructor builds a placeholder context with a null stage, an
            // empty member list, an empty name and lcpType.ltNone, so the properties have
            // something to read.
            stageContext = new DesignMemberStageContext(null, new List<IMember1D>(), "", lcpType.ltNone);
        }

        public DesignMemberLoadCasePartContextVM(DesignMemberStageContext stageContext)
        {
            this.stageContext = stageContext;
        }

        public IConstructionStage Stage => stageContext.Stage;

        public IEnumerable<IMember1D> Members => stageContext.Members;

        public string Name => stageContext.Name;

        public string LoadCase
        {
            get
            {
                // Builds the same comma-joined text as the group view model: the pretensioned name
                // comes first, then the posttensioned one, with ", " inserted only when both are
                // present.
                string ret = string.Empty;
                if (stageContext.IsPretensionedLC)
                {
                    ret = stageContext.PretensionedLC.Name;
                }
                if (stageContext.IsPosttensionedLC)
                {
                    if (!string.IsNullOrEmpty(ret))
                    {
                        ret += ", ";
                    }
                    ret += stageContext.PosttensionedLC.Name;
                }
                return ret;
            }
        }

        public ILoadCase PretensionedLC => stageContext.PretensionedLC;

        public ILoadCase PosttensionedLC => stageContext.PosttensionedLC;

        public bool IsPretensionedLC => stageContext.IsPretensionedLC;

        public bool IsPosttensionedLC => stageContext.IsPosttensionedLC;
        public DesignMemberStageContext StageContext => stageContext;
    }
}
