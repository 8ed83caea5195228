using System.Linq;
using SyneLin.Common;
using SyneLin.WsLibCssService.Grcs;

// Disable comments warning
#pragma warning disable 1591

namespace SyneLin.Grcs
{
	/// <summary>
	/// Editable wrapper for one GrcsTendonBar. Every property reads and writes the wrapped myValue
	/// directly and raises a change notification, so editors bound to it can refresh.
	/// </summary>
	public class GrcsTendonBarWr : DiWrapper<GrcsTendonBar>
	{
		/// <summary>
		/// Constructor
		/// </summary>		
		/// <param name="unity">Unity container</param>
		[Unity.InjectionConstructor]
		public GrcsTendonBarWr(Unity.IUnityContainer unity)
				: base(unity)
		{
		}


		/// <summary>
		/// Gets ID
		/// </summary>
		/// <param name="from">From</param>
		/// <returns>Return ID</returns>
		public override int GetID(GrcsTendonBar from)
		{
			// GetID and SetID both use the bar's ID field, so an ID set through SetID is the one
			// GetID returns.
			return from.ID;
		}

		/// <summary>
		/// Sets ID
		/// </summary>
		/// <param name="to">To</param>
		/// <param name="id">Id</param>
		public override void SetID(GrcsTendonBar to, int id)
		{
			to.ID = id;
		}
		
		/// <summary>
		/// Copies from to
		/// </summary>
		/// <param name="from">From</param>
		/// <param name="to">To</param>
		public override void Copy(GrcsTendonBar from, GrcsTendonBar to)
		{
            // Only CopyBase is called, so any copying of the tendon fields is left to it.
            this.CopyBase(from, to);
		}

		#region Properties
		/// <summary>
		/// Gets or sets material id
		/// </summary>
		public int MaterialId
		{
			get 
			{ 
				return myValue.MaterialId;
			}
            
			set
			{ 
                myValue.MaterialId = value;
				// The notification comes after the store, so listeners read the new value. It
				// fires on every assignment, even when the value is unchanged, and no range is
				// checked here.
				OnValueChanged(null);
            }
		}
		/// <summary>
		/// Gets or sets X
		/// </summary>
		public double X
		{
			get 
			{ 
				return myValue.X;
			}
            
			set
			{ 
                myValue.X = value;
				OnValueChanged(null);
            }
		}
		/// <summary>
		/// Gets or sets Y
		/// </summary>
		public double Y
		{
			get 
			{ 
				return myValue.Y;
			}
            
			set
			{ 
                myValue.Y = value;
				OnValueChanged(null);
            }
		}
		/// <summary>
		/// Gets or sets No strands in tendon
		/// </summary>
		public int NumStrandsInTendon
		{
			get 
			{ 
				return myValue.NumStrandsInTendon;
			}
            
			set
			{ 
                myValue.NumStrandsInTendon = value;
				OnValueChanged(null);
            }
		}
		/// <summary>
		/// Gets or sets Prestressing order
		/// </summary>
		public int PrestressingOrder
		{
			get 
			{ 
				return myValue.PrestressingOrder;
			}
            
			set
			{ 
                myValue.PrestressingOrder = value;
				OnValueChanged(null);
            }
		}
		/// <summary>
		/// Gets or sets Inclination XZ
		/// </summary>
		public double InclinationXZ
		{
			get 
			{ 
				return myValue.InclinationXZ;
			}
            
			set
			{ 
                myValue.InclinationXZ = value;
				OnValueChanged(null);
            }
		}
		/// <summary>
		/// Gets or sets Inclination XY
		/// </summary>
		public double InclinationXY
		{
			get 
			{ 
				return myValue.InclinationXY;
			}
            
			set
			{ 
                myValue.InclinationXY = value;
				OnValueChanged(null);
            }
		}
		/// <summary>
		/// Gets or sets Post-tensioning applied
		/// </summary>
		public bool IsPostTensioned
		{
			get 
			{ 
				return myValue.IsPostTensioned;
			}
            
			set
			{ 
                myValue.IsPostTensioned = value;
				OnValueChanged(null);
            }
		}
		/// <summary>
		/// Gets or sets Mid-plane of the block are reinforcing bars defined in
		/// </summary>
		public int LayerId
		{
			get 
			{ 
				return myValue.LayerId;
			}
            
			set
			{ 
                myValue.LayerId = value;
				OnValueChanged(null);
            }
		}
		#endregion
	}
}
