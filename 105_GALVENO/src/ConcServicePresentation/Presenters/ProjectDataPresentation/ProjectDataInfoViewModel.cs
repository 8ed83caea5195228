/*
 * Supplies read-only project facts for display: name, description with author, country code,
 * standard name, national annex label and design working life. Every getter reads the held project
 * again on each call, so the values follow the project's current state and nothing is cached. The
 * standard name and the working life are chosen by testing the project's concrete data against the
 * Ec2, SIA and GFRP interfaces, in that order. After Release clears the reference, no getter may
 * be called.
 */
namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
	using GALVENO.Concrete.SingleCheckProject;
	using GALVENO.Services.Concrete.Ec2;
	using GALVENO.Services.Concrete.GFRP;
	using GALVENO.Services.Concrete.SIA;
	using GALVENO.Services.Setup;
    using SyneLin.WsResources.Properties;
	using UIResources = GALVENO.UI.Services.Properties.Resources;

	/// <summary>
	/// View model with informations about concrete service setup.
	/// </summary>
	public class ProjectDataInfoViewModel
	{
		/// <summary>
		/// The project is set by the constructor and cleared by Release. Every getter dereferences
		/// it, so it must be non-null between those two calls.
		/// </summary>
		private SingleCheckProject project;

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectDataInfoViewModel"/> class.
		/// </summary>
		/// <param name="project">Model.</param>
		public ProjectDataInfoViewModel(SingleCheckProject project)
		{
			this.project = project;
		}

		/// <summary>
		/// Releases the project.
		/// </summary>
		public void Release()
		{
			this.project = null;
		}

		/// <summary>
		/// Gets project name.
		/// </summary>
		/// <value>
		/// Name.
		/// </value>
		public string ProjectName
		{
			get
			{
				return this.project.ProjectData.ProjectName;
			}
		}

		/// <summary>
		/// Gets project description.
		/// </summary>
		/// <value>
		/// Text.
		/// </value>
		public string ProjectDescription
		{
			get
			{
				// Missing project data yields an empty string here, unlike ProjectName and
				// CountryCode, which read ProjectData without this check.
				if (this.project.ProjectData == null)
				{
					return string.Empty;
				}

				string description = string.Empty;
				// A non-empty description is joined to the author with a comma. For example,
				// description "Hall" and author "A" give "Hall, A", while an empty description
				// gives just "A".
				if (this.project.ProjectData.Description != string.Empty)
				{
					description = this.project.ProjectData.Description + ", ";
				}

				return description + this.project.ProjectData.Author;
			}
		}

		/// <summary>
		/// Gets project code.
		/// </summary>
		/// <value>
		/// Code.
		/// </value>
		public GALVENO.CountryCode CountryCode
		{
			get
			{
				return this.project.ProjectData.Code;
			}
		}

		/// <summary>
		/// Gets standard name.
		/// </summary>
		/// <value>
		/// Text.
		/// </value>
		public string NormCode
		{
			get
			{
				// Ec2 data always starts with the EN 1992-1-1 resource text, then appends parts 2
				// and 3 in that order when their flags are set. For example, only CodeEN1992_3 set
				// gives "<1-1>, <3>".
				if (this.project.ProjectDataConcrete is IProjectDataConcreteEc2)
				{
					string normCode = UIResources.CodeEN1992_1_1;

					if ((this.project.ProjectDataConcrete as IProjectDataConcreteEc2).CodeEN1992_2)
					{
						normCode += ", " + UIResources.CodeEN1992_2;
					}

					if ((this.project.ProjectDataConcrete as IProjectDataConcreteEc2).CodeEN1992_3)
					{
						normCode += ", " + UIResources.CodeEN1992_3;
					}

					return normCode;
				}
				else if (this.project.ProjectDataConcrete is IProjectDataConcreteSIA)
				{
					return UIResources.SIA262;
				}
				else if (this.project.ProjectDataConcrete is IProjectDataConcreteGFRP)
				{
					return UIResources.GFRP;
				}

				// Concrete data matching none of the three interfaces, or null data, gives an
				// empty name.
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets standard name.
		/// </summary>
		/// <value>
		/// Text.
		/// </value>
		public string AnnexCode
		{
			get
			{
                // Only Eurocode-dependent data gets an annex label; other or null code data falls
                // through to an empty string.
                if (this.project.ProjectData.CodeDependentData != null && this.project.ProjectData.CodeDependentData is CI.ProjectData.IProjectDataEc)
				{
                    switch ((this.project.ProjectData.CodeDependentData as CI.ProjectData.IProjectDataEc).AnnexCode)
                    {
                        case NationalAnnexCode.UK:
                            // Plain UK and any annex without its own case below both display as
                            // "EN".
                            return "EN";
                        case NationalAnnexCode.CZchosenProcedures:
                            return Resources.AnnexCodeCzech;
                        case NationalAnnexCode.SK:
                            return Resources.AnnexCodeSlovak;
                        case NationalAnnexCode.SG:
                            return Resources.AnnexCodeSingapore;
                        case NationalAnnexCode.NL:
                            return Resources.AnnexCodeDutch;
                        case NationalAnnexCode.AT:
                            return Resources.AnnexCodeAustria;
                        case NationalAnnexCode.BE:
                            return Resources.AnnexCodeBelgium;
                        case NationalAnnexCode.DE:
                            return Resources.AnnexCodeGermany;
                        case NationalAnnexCode.PL:
                            return Resources.AnnexCodePoland;
                        case NationalAnnexCode.UKwithExceptions:
                            return Resources.AnnexCodeBritish;
                        default:
                            return "EN";
                    }
				}

				return string.Empty;
			}
		}

		/// <summary>
		/// Gets design working life.
		/// </summary>
		public int DesignWorkingLife
		{
			get
			{
                // The order of the checks decides which working life is returned if the data
                // matches more than one interface; data matching none gives 0.
                if (this.project.ProjectDataConcrete is IProjectDataConcreteEc2)
                {
                    return (this.project.ProjectDataConcrete as IProjectDataConcreteEc2).DesignWorkingLife;
                }
                else if (this.project.ProjectDataConcrete is IProjectDataConcreteSIA)
                {
                    return (this.project.ProjectDataConcrete as IProjectDataConcreteSIA).DesignWorkingLife;
                }
                else if (this.project.ProjectDataConcrete is IProjectDataConcreteGFRP)
                {
                    return (this.project.ProjectDataConcrete as IProjectDataConcreteGFRP).DesignWorkingLife;
                }

                return 0;
			}
		}
	}
}
