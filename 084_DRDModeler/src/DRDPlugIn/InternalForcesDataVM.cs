using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using CI.Common;
using SyneLin.WsBase;
using SyneLin.DRDesign;
using SyneLin.Common;
using DRDModeler.DataProviderService;
using GALVENO.Services.NonConformity;

namespace DRDModeler.DRDPlugIn
{
    //--------------------------------------------------------------------------------------
    /// <summary>
	/// View model pro vstupní síly prutu pro pluginy
	/// </summary>
	//--------------------------------------------------------------------------------------
	public class InternalForcesDataVM : DiViewModel<InternalForcesDataWr>
	{
		//--------------------------------------------------------------------------------------
		/// <summary>
		/// Třída wrapper prutu
		/// </summary>
		public class MemberDescriptor
		{
			public MemberDescriptor(int id, string name)
			{
				this.Id = id;
				this.Name = name;
			}

			public int Id { get; set; }

			public string Name { get; set; }

			public override string ToString()
			{
				return this.Name;
			}
		}



		private IDRDEditorVM myEditorVM = null;

        private IList<MemberDescriptor> memberCollection;

        private List<INonConformityIssue> nonconformity = null;

        /// <summary>
        /// View model
        /// </summary>
        /// <param name="container">kontejner pro tovrbu instanci pripojovanou pomoci Unity</param>
        [InjectionConstructor]
		public InternalForcesDataVM(IUnityContainer container) : base(container) 
		{			
			// The editor view model is resolved once here and used for undo recording and
			// refreshing the loads task.
			myEditorVM		= container.Resolve<IDRDEditorVM>();
		}




        /// <summary>
        /// Prut kontrolovaný v pluginu
        /// </summary>
        public InternalForcesDataVM.MemberDescriptor Member
        {			
			// Returns null when the stored member id matches no listed member, for example after
			// that member was removed from the model.
			get{
				// ---
				return this.MemberCollection.FirstOrDefault(x => this.Wr.Member1DGuid == x.Id);
			}
			// Throws on a null value, since the id is read before any check. Selecting the member
			// already set records no edit.
			set
			{
				// ---
				if (this.Wr.Member1DGuid != value.Id)
				{
					// ---
					this.Wr.Member1DGuid = value.Id;

					// ---
					this.ModifyProp(StringTable.Get(56399));
				}
			}
		}



		/// <summary>
		/// Název prutu - ze třídy wrapper
		/// </summary>
		public string MemberName
		{
			get
			{
                // Null when no member matches the stored id, so bindings show an empty name
                // instead of failing.
                if(Member != null)
                    return Member.Name;
                return null;
            }
		}




        /// <summary>
        /// Popis pozice na prutu - absolutní nebo relativní souřadnice
        /// </summary>
        public string Position
        {
			get
			{
				// Values below 0.001, including the 0 written for a negative input, count as a
				// relative position; only 0.001 and above is described as absolute.
				if (this.AbsPosition >= 0.001)
				{
					return ResManDRDPlugs.IFT_POSITION_ABS;
				}
				return ResManDRDPlugs.IFT_POSITION_REL;
			}
		}




        /// <summary>
        /// Kde se vezemou vnitřní síly - získá název z enumerátoru prometnutého na string v zavislosti na Position Typu pro hledání vnitřních sil na prutu (Začátek prutu, Konec prutu, Konkrétní pozice na prutu)
        /// </summary>
        public string PositionTypeStr
		{
			// Only the three known position types map to text; any other value throws rather than
			// showing a wrong label.
			get	
			{
				// ---
				switch (this.Wr.PositionType)
				{
					// ---
					case InternalForcesPosType.Begin:
						// ---
						return ResManDRDPlugs.IFT_BEGINSCHORT;
					// ---
					case InternalForcesPosType.End:
						// ---
						return ResManDRDPlugs.IFT_ENDLONG;
					// ---
					case InternalForcesPosType.Specific:
						// ---
						return ResManDRDPlugs.IFT_SPECIFIC;

					// ---
					default:
						// ---
						throw new InvalidOperationException(StringTable.Get(56169));
				}
			}
		}





        /// <summary>
        /// Kolekce prutů konstrukce - načte se při prvním přístupu z geometrie modelu
        /// </summary>
        public IList<MemberDescriptor> MemberCollection
        {
			get 
			{
				// Built once on first access and never rebuilt, so members created or removed in
				// the model later will not appear until a new view model is made.
				if (this.memberCollection == null)
				{
					// ---
					this.memberCollection = new List<MemberDescriptor>();

					// ---
					IUnityContainer wrContainer = this.Wr.Container;
					TypeIdent geomIdent = TypeIdent.Geometry;
					IDiWrapperCollection geomCollection = wrContainer.Resolve<IDiWrapperCollection>(geomIdent.ToString());

					// ---
					foreach (IDiWrapper item in geomCollection.Items)
					{
						// The cast throws if the geometry collection holds an item that is not a
						// GeomWr.
						GeomWr geom = (GeomWr)item;
						Guid commandGuid = geom.CommandGuid;
						// Only geometry items created by the 1D member command become selectable
						// members; all other geometry in the collection is skipped.
						if (commandGuid.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0)
						{
							this.memberCollection.Add(new MemberDescriptor(geom.Id, geom.Name));
						}
					}
				}

				// ---
				return this.memberCollection;
			}
		}
	


        
        /// <summary>
        /// Pozice na prutu v absolutní souřadnici
        /// </summary>
        public double AbsPosition
        {
			get
			{
                
                // ---
                return this.Wr.AbsPosition;
			}
			// A negative value is a request to leave absolute positioning: the internal forces
			// reference kept by DataProvider is cleared and the position is stored as 0, so
			// Position reports a relative coordinate. Any value of 0 or more is stored as given.
			set
			{
				// ---
				if (this.Wr.AbsPosition != value)
				{
					// je li AbsPositionSouřadanice menší než nula tak uloží null - tím se přepne na parcanciální souřadnice
					if (value < 0)
					{
                        // ---
                        DataProvider.Instance.Set1DInternalForcesGuid(null);

                        // ---
                        this.Wr.AbsPosition = 0;

						// ---
						this.ModifyProp(StringTable.Get(56412));
					}
					else
                    {
                        // ---
                        this.Wr.AbsPosition = value;

						// ---
						this.ModifyProp(StringTable.Get(56412));
					}
				}
			}
		}




        /// <summary>
        /// Axiální síla na prutu v nodě konstrukce
        /// </summary>
        public double N
        {
			get
			{
				return this.Wr.N;
			}
			// Each force setter below follows the same rule: an equal value is ignored, otherwise
			// the wrapper is written first and one undoable edit is recorded under the named text.
			set
			{
				// ---
				if (this.Wr.N != value)
				{
					// ---
					this.Wr.N = value;

					// ---
					this.ModifyProp(StringTable.Get(56435));
				}
			}
		}




        /// <summary>
        /// Posouvající síla Vy na prutu v nodě konstrukce
        /// </summary>
        public double Vy
        {
			get
			{
				return this.Wr.Vy;
			}
			set
			{
				// ---
				if (this.Wr.Vy != value)
				{
					// ---
					this.Wr.Vy = value;

					// ---
					this.ModifyProp(StringTable.Get(56438));
				}
			}
		}




        /// <summary>
        /// Posouvající síla Vz na prutu v nodě konstrukce
        /// </summary>
        public double Vz
        {
			get
			{
				return this.Wr.Vz;
			}
			set
			{
				// ---
				if (this.Wr.Vz != value)
				{
					// ---
					this.Wr.Vz = value;

					// ---
					this.ModifyProp(StringTable.Get(56443));
				}
			}
		}




         /// <summary>
         /// Kroucení prutu v nodě konstrukce
         /// </summary>
        public double Mx
        {
			get
			{
				return this.Wr.Mx;
			}
			set
			{
				// ---
				if (this.Wr.Mx != value)
				{
					// ---
					this.Wr.Mx = value;

					// ---
					this.ModifyProp(StringTable.Get(56448));
				}
			}
		}




        /// <summary>
        /// Ohybový moment My na prutu v nodě konstrukce
        /// </summary>
        public double My
        {
			get
			{
				return this.Wr.My;
			}
			set
			{
				// ---
				if (this.Wr.My != value)
				{
					// ---
					this.Wr.My = value;

					// ---
					this.ModifyProp(StringTable.Get(56453));
				}
			}
		}




        /// <summary>
        /// Ohybový moment Mz na prutu v nodě konstrukce
        /// </summary>
        public double Mz
        {
			get
			{
				return this.Wr.Mz;
			}
			set
			{
				// ---
				if (this.Wr.Mz != value)
				{
					// ---
					this.Wr.Mz = value;

					// ---
					this.ModifyProp(StringTable.Get(56458));
				}
			}
		}
        



        /// <summary>
        /// opravuje vnitřní síly, aby odpovídaly hodnotám v InternalForcesDataWr, pokud jsou některé z těchto hodnot změněny
        /// </summary>
        /// <param name="prop"></param>
        private void MyPropertyChanged(string prop)
		{
			// ---
			this.myEditorVM.MemoryEditor.UpdateMemberAction(new TaskActionInfo(TaskIdent.Loads, StringTable.Get(56463)));

            // ---
            this.Wr.ValidateProperties();

            // ---
            this.myEditorVM.MemoryEditor.FinishUpdateAction(false, null);

            // ---
            this.InvokeOnPropertyChanged(prop);

            // ---
            ((TaskLoadsVM)this.myEditorVM.TaskManager.GetTaskVM(TaskIdent.Loads)).UpdateLoads();
        }


        /// <summary>
        /// neshoda pro prutové vnitřní síly
        /// </summary>
        public List<INonConformityIssue> Nonconformity
        {
            // Null until a list is assigned; consumers must handle that.
            get
            {
                return this.nonconformity;
            }
            // Every assignment raises change notification, even when the same list is set again.
            set
            {
                this.nonconformity = value;
                this.InvokeOnPropertyChanged(StringTable.Get(22105));
            }
        }

    }
}
