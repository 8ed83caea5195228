using System;
using System.Windows;
using CI.Common;
using CI.DataModel;
using GALVENO.Prestress.TendonDesignerProject;
using SyneLin.WsBasicTypes;
using Unity;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// The view model of one design beam of the older tendon designer projects: the beam, its
	/// place in the list of beams, and the refresh of its results when a slice's results go.
	/// </summary>
	[Obsolete]
	public class DesignBeamViewModel : NotifyPropertyChangedImpl
	{
		private DesignBeamsViewModel parent;

		public DesignBeamViewModel(IContainerStorage containerStorage, IUnityContainer container, IDesignBeam designBeam, IModeler modeler, Window window, double position)
		{
			this.DesignBeam = designBeam;
		}

		/// <summary>Gets the design beam.</summary>
		public IDesignBeam DesignBeam { get; }

		/// <summary>Gets the 1-based place of the beam in its list; -1 while it has no list.</summary>
		public int Index
		{
			get { return this.parent == null ? -1 : this.parent.IndexOf(this) + 1; }
		}

		public void SetParent(DesignBeamsViewModel parent)
		{
			this.parent = parent;
		}

		/// <summary>
		/// Refreshes the beam's result; with deleteResults the stored result is dropped and the
		/// beam is validated again, as its slices' results have gone.
		/// </summary>
		public void RefreshResults(bool deleteResults)
		{
			if (deleteResults)
			{
				this.DesignBeam.Result = null;
				this.DesignBeam.ResetValid();
			}

			this.NotifyPropertyChanged("Result");
			this.NotifyPropertyChanged("IsValid");
		}

		/// <summary>Lets the beam go: it leaves its list.</summary>
		public void Release()
		{
			this.parent = null;
		}
	}
}
