/*
 * Holds the tendon designer project proxy, design members, extreme-generation strategy and view
 * model given to the constructor, and builds a lookup from six ULS and SLS result-class kinds to
 * the result class supplied for each.
 */
using CI.Common.CheckMember;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.StructModel.Loading;
using System.Collections.Generic;

namespace GALVENO.UI.Services.Prestress
{
    internal partial class RcsController
    {
        /// <summary>
        /// Keyed by result-class kind; the constructor fills it with exactly six entries, one per
        /// parameter.
        /// </summary>
        private IDictionary<TypeResultsClass, IResultClass> resultClasses;
        private TendonDesignerProjectProxy tendonDesignerProject;
        private IList<IDesignMember> designMembers;
        private GenerationExtremeStrategy generationExtremeStrategy;

        private TendonDesignerViewModel viewModel;

        /// <summary>
        /// The six result-class parameters share one type, so their order decides which kind each
        /// is stored under; swapping two arguments still compiles but files them under the wrong
        /// key.
        /// </summary>
        public RcsController(TendonDesignerProjectProxy tendonDesignerProject, IList<IDesignMember> designMembers, GenerationExtremeStrategy generationExtremeStrategy,
            IResultClass actualClassULS, IResultClass actualClassULSAcc, IResultClass actualClassULSFat,
            IResultClass actualClassSLSFrequent, IResultClass actualClassSLSQuasiPermanent, IResultClass actualClassSLSCharacteristics, TendonDesignerViewModel viewModel){

            this.viewModel = viewModel;

            this.tendonDesignerProject = tendonDesignerProject;
            this.designMembers = designMembers;
            this.generationExtremeStrategy = generationExtremeStrategy;
            // Add throws on a repeated key; the six keys below are all different, and null
            // arguments are stored as they are.
            this.resultClasses = new Dictionary<TypeResultsClass, IResultClass>();
            this.resultClasses.Add(TypeResultsClass.ULS, actualClassULS);
            this.resultClasses.Add(TypeResultsClass.ULSAccidentalDesignSituation, actualClassULSAcc);
            this.resultClasses.Add(TypeResultsClass.ULSFatigueDesignSituation, actualClassULSFat);
            this.resultClasses.Add(TypeResultsClass.SLSFrequent, actualClassSLSFrequent);
            this.resultClasses.Add(TypeResultsClass.SLSQuasiPermanent, actualClassSLSQuasiPermanent);
            this.resultClasses.Add(TypeResultsClass.SLSCharacteristic, actualClassSLSCharacteristics);
        }
     }
}
