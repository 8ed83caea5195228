using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Prestress.TendonDesignerProject;
using CI.ProjectData;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete;
using GALVENO.Services.Setup.Prestress;
using GALVENO.StructModel;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// Provide access to TendonDesignerProject.
	/// Used for loading concrete buider results.
	/// </summary>
	internal class TendonDesignerProjectProxy
	{
		#region Fields
		/// <summary>
		/// Standard TDProject
		/// </summary>
		private TendonDesignerProject tendonDesignerProject;

		/// <summary>
		/// Proxy for Structural Model where container is replaced
		/// </summary>
		private IStructuralModel structuralModel;
		#endregion Fields

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="project"></param>
		internal TendonDesignerProjectProxy(TendonDesignerProject project)
		{
			// The project and its StructuralModel must not be null, since both are dereferenced
			// here.
			tendonDesignerProject = project;

			// The container proxy wraps the project's own container storage, so the check module
			// works through it, not on the storage directly.
			RcsContainerStorageProxy container = new RcsContainerStorageProxy(project.StructuralModel.ContainerStorage, true, false);
			// StructuralModel exposes this proxy; RealStructuralModel still returns the project's
			// own model, so callers pick which one they change.
			structuralModel = new StructuralModelProxy(container, project.StructuralModel);
		}
		#endregion Constructor

		#region Properties

		/// <summary>
		/// Gets StructuralModel.
		/// </summary>
		internal IStructuralModel StructuralModel
		{
			get
			{
				return structuralModel;
			}
		}

		/// <summary>
		/// Real StructuralModel.
		/// </summary>
		internal IStructuralModel RealStructuralModel
		{
			get
			{
				// Unlike StructuralModel, this bypasses the replaced container.
				return tendonDesignerProject.StructuralModel;
			}
		}

		/// <summary>
		/// Gets DesignMembersResult.
		/// </summary>
		internal DesignMembersResult DesignMembersResult
		{
			get
			{
				return tendonDesignerProject.DesignMembersResult;
			}
		}

		/// <summary>
		/// Gets Modeler.
		/// </summary>
		internal IModeler Modeler
		{
			get
			{
				return tendonDesignerProject.Modeler;
			}
		}

		/// <summary>
		/// Gets Name.
		/// </summary>
		internal string Name
		{
			get
			{
				return tendonDesignerProject.Name;
			}
		}

		/// <summary>
		/// Gets ServiceInputParam.
		/// </summary>
		internal IServiceInputParam ServiceInputParam
		{
			get
			{
				return tendonDesignerProject.ServiceInputParam;
			}
		}

		/// <summary>
		/// Gets ProjectConcreteCalcData.
		/// </summary>
		internal IProjectDataConcrete ProjectConcreteCalcData
		{
			get
			{
				return tendonDesignerProject.ProjectConcreteCalcData;
			}
		}

		/// <summary>
		/// Gets PrestressSetup.
		/// </summary>
		internal IPrestressSetup PrestressSetup
		{
			get
			{
				return tendonDesignerProject.PrestressSetup;
			}
		}

		/// <summary>
		/// Gets ProjectData.
		/// </summary>
		internal IProjectData ProjectData
		{
			get
			{
				return tendonDesignerProject.ProjectData;
			}
		}

		#endregion  Properties
	}
}
