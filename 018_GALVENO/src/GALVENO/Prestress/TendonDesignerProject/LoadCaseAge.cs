/*
 * Pairs a persisted load case with the time-axis age at which it acts. The constructor that takes
 * a load case derives the age from the case's type and subtype through SetAgeByType. The
 * parameterless constructor leaves both fields at their defaults. Both setters call Modify only on
 * a real change.
 */
using System;
using System.Runtime.Serialization;
using GALVENO.StructModel.Loading;
using GALVENO.UI.PSC.Design;
using GALVENO.UI.Services.Prestress.Core;
using GALVENO.UI.Services.Prestress.PsDesignAnalysis;
using CI.DataModel;
using GALVENO.Services.Prestress;

namespace GALVENO.Prestress.TendonDesignerProject
{
  #region interface ILoadCaseAge

  /// <summary>
  /// interface ILoadCaseAge - predstavuje vek zatazovacieho stavu (construction time) 
  /// </summary>
  [Obsolete]
  public interface ILoadCaseAge : IPersistentBase
  {
    /// <summary>
    /// LoadCase
    /// </summary>
    ILoadCase LoadCase { get; set; }

    /// <summary>
    /// Casova os pre ukazkovy 3d tendon model
    /// </summary>
    TimeAxisAge Age { get; set; }
  }

  #endregion interface ILoadCaseAge

  #region class LoadCaseAge : IPersistentBase, ILoadCaseAge

  /// <summary>
  /// class LoadCaseAge - predstavuje vek zatazovacieho stavu (construction time)
  /// </summary>
  [Obsolete]
  [DataContract]
  class LoadCaseAge : PersistentBase, ILoadCaseAge
	{
		#region Fields

		private ILoadCase loadCase;
		private TimeAxisAge age;

		#endregion Fields

		#region Ctors

		/// <summary>
		/// Constructor
		/// </summary>
		public LoadCaseAge()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public LoadCaseAge(ILoadCase lc)
		{
			// The field is set directly before the age is derived. A null lc therefore fails
			// inside SetAgeByType, and an unsupported kind of load case makes construction throw.
			loadCase = lc;
			SetAgeByType();
		}

		#endregion Ctors

		#region Properties
	
		/// <summary>
		/// LoadCase
		/// </summary>
		public ILoadCase LoadCase
		{
			get	{ return loadCase; }
			set
			{
				if (loadCase != value)
				{
					loadCase = value;
					Modify();
				}
			}
		}

		/// <summary>
		/// Casova os pre ukazkovy 3d tendon model
		/// </summary>
		public TimeAxisAge Age
		{
			get	{ return age; }
			set
			{
				if (age != value)
				{
					age = value;
					Modify();
				} 
			}
		}

		#endregion Properties

    #region Methods

		/// <summary>
		/// General self-weight and force-and-moment cases map to DesignBeamAge, and car and train
		/// live loads map to ServisBridgeAge. Fixed reinforcement cases map to AfterTendonsAge.
		/// Prestressing cases, other subtypes and variable reinforcement cases throw
		/// NotImplementedException before age is touched.
		/// </summary>
		public void SetAgeByType()
		{
			LoadCaseType type = loadCase.LoadType;
			switch (type)
			{
				case LoadCaseType.GeneralLoadCase:
					LoadCaseSubType sType = loadCase.Type;
					switch (sType)
					{
						case LoadCaseSubType.SelfWeight:
						case LoadCaseSubType.Forceandmomentload:
							age = TimeAxisAge.DesignBeamAge;
							break;
						case LoadCaseSubType.Liveloadverticalcar: age = TimeAxisAge.ServisBridgeAge; break;
						case LoadCaseSubType.Liveloadverticaltrain: age = TimeAxisAge.ServisBridgeAge; break;
						default: throw new NotImplementedException();
					}
					break;

				case LoadCaseType.ReinforcementLoadCase:
					if (loadCase.Variable == VariableType.Fixed)
					{
						age = TimeAxisAge.AfterTendonsAge;
					}
					else
					{
						throw new NotImplementedException();
					}
					break;

				case LoadCaseType.PrestressingLoadCase:
				default:
					throw new NotImplementedException();
			}
			
			// age is written to the field directly, so Modify runs here once, whether or not the
			// age actually differed.
			Modify();
		}

    #endregion Methods
	}

	#endregion class LoadCaseAge
}
