using System;
using System.ComponentModel;
using SyneLin.StructModel.Libraries.ConstructionStage;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>A construction stage of the model as a design beam goes through it.</summary>
	public interface IBeamConstructionStage : ICloneable, INotifyPropertyChanged
	{
		/// <summary>Gets or sets the model's construction stage.</summary>
		IConstructionStage StageNew { get; set; }
	}
}
