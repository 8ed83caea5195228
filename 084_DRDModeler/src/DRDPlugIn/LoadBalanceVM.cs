/*
 * Presents one InternalForcesData as six display strings for a view, each paired with a header
 * that names the component and its unit. Units come lazily from an IUnitsProvider in the Unity
 * container and are cached in myUnit. Every getter reads Unit first, so a missing provider or
 * unset forces gives placeholder headers and "0" values. Assigning Forces is the only change
 * notification, and it refreshes all bound properties at once.
 */
using SyneLin.Common;
using System.Collections.Generic;
using System.ComponentModel;
using Unity;

namespace DRDModeler.DRDPlugIn
{
	public class LoadBalanceVM : INotifyPropertyChanged
	{
		private InternalForcesData forces;
		private IDictionary<TypeUnit, IUnitData> myUnit;
		private IUnityContainer container;
		public LoadBalanceVM(IUnityContainer container)
		{
			this.container = container;
		}
		public event PropertyChangedEventHandler PropertyChanged;
		private void OnPropertyChanged(string name)
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(name));
			}
		}
		public InternalForcesData Forces
		{
			get
			{
				return this.forces;
			}
			set
			{
				this.forces = value;
				// An empty property name tells WPF binding that every property changed, so all
				// headers and converted values re-read the new forces; they have no setters of
				// their own to notify.
				this.OnPropertyChanged("");
			}
		}
		public string NHeader
		{
			get
			{
				if (this.Unit == null)
				{
					return "N [,]";
				}
				// With units present, a force unit named kN gives "N [kN]".
				IUnitData o = this.Unit[TypeUnit.Force];
				string header = string.Format("N [{0}]", o.UnitName);
				return header;
			}
		}
		/// <summary>
		/// Carries the axial force N despite its name; Y and Z carry Vy and Vz the same way. The
		/// force unit's converter formats the value and receives the component name as its
		/// parameter.
		/// </summary>
		public string X
		{
			get
			{
				if (this.Unit != null && this.forces != null)
				{
					IUnitData o = this.Unit[TypeUnit.Force];
					return (string)o.Converter.Convert(this.forces.N, typeof(string), "N", null);
				}
				return "0";
			}
		}
		public string VyHeader
		{
			get
			{
				if (this.Unit == null)
				{
					return "Vy [,]";
				}
				IUnitData o = this.Unit[TypeUnit.Force];
				string header = string.Format("Vy [{0}]", o.UnitName);
				return header;
			}
		}
		public string Y
		{
			get
			{
				if (this.Unit != null && this.forces != null)
				{
					IUnitData o = this.Unit[TypeUnit.Force];
					return (string)o.Converter.Convert(this.forces.Vy, typeof(string), "Vy", null);
				}
				return "0";
			}
		}
		public string VzHeader
		{
			get
			{
				if (this.Unit == null)
				{
					return "Vz [,]";
				}
				IUnitData o = this.Unit[TypeUnit.Force];
				string header = string.Format("Vz [{0}]", o.UnitName);
				return header;
			}
		}
		public string Z
		{
			get
			{
				if (this.Unit != null && this.forces != null)
				{
					IUnitData o = this.Unit[TypeUnit.Force];
					return (string)o.Converter.Convert(this.forces.Vz, typeof(string), "Vz", null);
				}
				return "0";
			}
		}
		/// <summary>
		/// Moment headers use the Moment unit and, without units, fall back to the bare name rather
		/// than the "[,]" form of the force headers.
		/// </summary>
		public string MxHeader
		{
			get
			{
				if (this.Unit == null)
				{
					return "Mx";
				}
				IUnitData o = this.Unit[TypeUnit.Moment];
				string header = string.Format("Mx [{0}]", o.UnitName);
				return header;
			}
		}
		public string Mx
		{
			get
			{
				if (this.Unit != null && this.forces != null)
				{
					IUnitData o = this.Unit[TypeUnit.Moment];
					return (string)o.Converter.Convert(this.forces.Mx, typeof(string), "Mx", null);
				}
				return "0";
			}
		}
		public string MyHeader
		{
			get
			{
				if (this.Unit == null)
				{
					return "My";
				}
				IUnitData o = this.Unit[TypeUnit.Moment];
				string header = string.Format("My [{0}]", o.UnitName);
				return header;
			}
		}
		public string My
		{
			get
			{
				if (this.Unit != null && this.forces != null)
				{
					IUnitData o = this.Unit[TypeUnit.Moment];
					return (string)o.Converter.Convert(this.forces.My, typeof(string), "My", null);
				}
				return "0";
			}
		}
		public string MzHeader
		{
			get
			{
				if (this.Unit == null)
				{
					return "Mz";
				}
				IUnitData o = this.Unit[TypeUnit.Moment];
				string header = string.Format("Mz [{0}]", o.UnitName);
				return header;
			}
		}
		public string Mz
		{
			get
			{
				if (this.Unit != null && this.forces != null)
				{
					IUnitData o = this.Unit[TypeUnit.Moment];
					return (string)o.Converter.Convert(this.forces.Mz, typeof(string), "Mz", null);
				}
				return "0";
			}
		}
		/// <summary>
		/// Returns the cached dictionary once set; otherwise resolves it only if IUnitsProvider is
		/// registered. Null is not cached, so an absent provider or a null Get result is retried on
		/// the next access.
		/// </summary>
		public IDictionary<TypeUnit, IUnitData> Unit
		{
			get
			{
                if (this.myUnit != null)
                {
                    return this.myUnit;
                }
                if (this.container.IsRegistered<IUnitsProvider>())
                {
                    IUnitsProvider unitsProvider = this.container.Resolve<IUnitsProvider>();
                    this.myUnit = unitsProvider.Get();
                }
                return this.myUnit;
			}
		}
	}
}
