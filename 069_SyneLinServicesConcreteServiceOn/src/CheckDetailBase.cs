/*
 * Abstract base that keeps the concrete setup and project data passed to its constructor and
 * exposes them to derived check classes only through protected read-only properties.
 */
namespace SyneLin.Services.Concrete.ServiceOne.Details.Calculations
{
    public abstract class CheckDetailBase
    {
        private readonly GALVENO.Services.Setup.Concrete.IConcSetup CTSetup;
        private readonly GALVENO.Services.Concrete.IProjectDataConcrete CTProjectData;

        public CheckDetailBase(GALVENO.Services.Setup.Concrete.IConcSetup setup, GALVENO.Services.Concrete.IProjectDataConcrete projectData)
        {
            this.CTSetup = setup;
            this.CTProjectData = projectData;
        }
        /// <summary>
        /// Derived classes reach the setup and project data only through these two properties,
        /// which return the same references the constructor received.
        /// </summary>
        protected GALVENO.Services.Setup.Concrete.IConcSetup MySetupBase => this.CTSetup;
        protected GALVENO.Services.Concrete.IProjectDataConcrete MyProjectDataBase => this.CTProjectData;
    }
}
