using GALVENO.Services.Common;

namespace SyneLin.Wizard
{
    /// <summary>
    /// The data of the BIM wizard of a beam (wsBeam) project: its structural model goes into the
    /// beam's frame data by the export strategy of the program that exported it.
    /// </summary>
    public class BIMWizardVMWsBeam : BIMWizardVM
    {
        public BIMWizardVMWsBeam(IServiceInputParam inputParam, SyneLin.IdeaProject.IdeaProject ideaProj, int partIndex, IStructModelGenerator modelGenerator, string structProjectFileName)
            : base(inputParam, ideaProj, partIndex, modelGenerator, structProjectFileName)
        {
        }

        /// <summary>
        /// How the exporting program gives its items (members, their parts) to the frame data, as
        /// BeamWizardController hands it to the frame data's conversion.
        /// </summary>
        public string ExportItemStratery { get; set; }
    }
}
