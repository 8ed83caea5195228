using CI.DataModel;
using SyneLin.StructModel.Libraries.ConstructionStage;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>A construction stage of the model as a design beam goes through it.</summary>
	public class BeamConstructionStage : PersistentBase, IBeamConstructionStage
	{
		private IConstructionStage stageNew;

		public BeamConstructionStage(IConstructionStage stage)
		{
			this.stageNew = stage;
		}

		public IConstructionStage StageNew
		{
			get { return this.stageNew; }
			set
			{
				if (this.stageNew != value)
				{
					this.stageNew = value;
					this.NotifyPropertyChanged("StageNew");
				}
			}
		}
	}
}
