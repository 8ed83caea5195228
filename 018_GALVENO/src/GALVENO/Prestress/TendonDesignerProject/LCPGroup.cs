using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Telerik.Windows.Controls.TreeListView;
using CI.Common;
using CI.DataModel;
using CI.DataModel.Validation;
using CI.Geometry3D;
using GALVENO.Results.Checks;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structures;
using GALVENO.ResultsProvider.ModelResults;
using GALVENO.UI.Common.Core;
using GALVENO.UI.PSC.Design;
using GALVENO.UI.Services.Prestress.Core;
using GALVENO.UI.Services.Prestress.PsDesign;
using GALVENO.UI.Services.Prestress.PsDesignAnalysis;
using GALVENO.Prestress.TendonDesignerProject.Properties;
using GALVENO.Services.Prestress;

namespace GALVENO.Prestress.TendonDesignerProject
{

	#region interface ILCPGroup

  /// <summary>
  /// public interface ILCPGroup - predstavuje ~
  /// </summary>
	[Obsolete]
  public interface ILCPGroup : IElementBase
  {
		/// <summary>
		/// LoadCase Prestress
		/// </summary>
		ILoadCase LoadCasePrestress { get; set; }

    /// <summary>
    /// Load Group
    /// </summary>
    IList<IResultClass> LoadGroup { get; }

		/// <summary>
		/// SLS Combination Input
		/// </summary>
		ICombiInput SLSCombination { get; set; }

		/// <summary>
		/// Limitne stavy uzitocnosti, Rezim II
		/// </summary>
		CheckResult DesignStatus { get; set; }
	}

	#endregion interface ILCPGroup

	#region class LCPGroup - IPresentationRoot, IModifiable,  IIdentifiable

	/// <summary>
	/// class LCPGroup - predstavuje jednu skupinu zatazovacich stavov
	/// </summary>
	[Obsolete]
	[DataContract]
	class LCPGroup : ElementBase, ILCPGroup
	{
		#region Fields

		private IList<IResultClass> loadGroup;
		private ICombiInput sLSCombination;
		private ILoadCase loadCasePrestress;

		private CheckResult designStatus;

    #endregion Fields

    #region Ctors

    /// <summary>
    /// Constructor
    /// </summary>
    public LCPGroup()
    {
      // Writes the field directly so that construction does not call Modify.
      designStatus = CheckResult.UnDefined;
      Initializing();
    }


		/// <summary>
		/// Rebuilds the list and the event wiring after loading, since the constructor does not run
		/// on a loaded object.
		/// </summary>
		public override void OnLoad()
		{
			base.OnLoad();
			Initializing();
		}

    #endregion Ctors

    #region Properties

		/// <summary>
		/// LoadCase Prestress
		/// </summary>
		public ILoadCase LoadCasePrestress
		{
			get
			{
				return loadCasePrestress;
			}
			set
			{
				// A null current value always counts as a change, so assigning null to a null
				// value still calls Modify.
				if (loadCasePrestress == null || !loadCasePrestress.Equals(value))
				{
					loadCasePrestress = value;
					Modify();
					OnPropertyChanged("LoadCasePrestress");
				}
			}
		}
	
    /// <summary>
    /// Load Group
    /// </summary>
    public IList<IResultClass> LoadGroup
    {
      get
      {
        return loadGroup;
      }
    }

		/// <summary>
		/// SLS Combination Input
		/// </summary>
		public ICombiInput SLSCombination
		{
			get
			{
				return sLSCombination;
			}
			set
			{
				// Uses the static Equals, so a null value is compared without throwing.
				if (!object.Equals(value, sLSCombination))
				{
					sLSCombination = value;

					Modify();
					OnPropertyChanged("SLSCombination");
				}
			}
		}

		/// <summary>
		/// Design Status Limitnych stavov uzitocnosti, Rezim II
		/// </summary>
		public CheckResult DesignStatus
		{
			get
			{
				return designStatus;
			}
			set
			{
				// Modify and the notification run only when the status really changes.
				if (!designStatus.Equals(value))
				{
				    designStatus = value;
			
					Modify();
					OnPropertyChanged("DesignStatus");
				}
			}
		}

    #endregion Properties

    #region Private methods

    /// <summary>
    /// Initializing ...
    /// </summary>
    private void Initializing()
		{
			// Keeps a list that already exists after loading and creates one only when none is
			// there.
			if (loadGroup == null)
			{
				loadGroup = new ObservableList<IResultClass>();
			}
			((ObservableList<IResultClass>)loadGroup).CollectionChanged += OnListChanged;
			((ObservableList<IResultClass>)loadGroup).PropertyChanged += OnPropertyChanged;
			PropertyChangedEventManager.AddListener(this, this);
			
			// Any property change on this object, including the ones its own setters raise, calls
			// Modify again.
			PropertyChanged += MyPropertyChanged;  //pri menenim vlastnosti Prestress elementu
		}


		/// <summary>
		/// OnObjectChanged
		/// </summary>
		private void OnObjectChanged(object sender)
		{
			Modify();
		}


		/// <summary>
		/// ListChanged
		/// </summary>
		private void OnListChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			Modify();
		}


		/// <summary>
		/// OnPropertyChanged
		/// </summary>
		private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			Modify();
		}


		/// <summary>
		/// My PropertyChanged
		/// </summary>
		private void MyPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
			Modify();
		}

		#endregion Private methods

	}

	#endregion class LCPGroup
}
