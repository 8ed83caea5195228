/*
 * Pairs a plate with the fastener grids that join it, so both can be passed around as one
 * IModelItem. Only the two data properties hold values; every IModelItem member throws
 * NotImplementedException, so callers may read and set Fasteners and BoltedPlate but must not
 * touch Id, Name, ContainerID, Modify, NotifyAllChanges or CompareTo.
 */
using System;
using System.Collections.Generic;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionPresenter
{
    /// <summary>
    /// Bolt plate view model
    /// </summary>
    public class BoltedPlateVM : IModelItem
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="plate"><see cref="BoltedPlate"/></param>
        /// <param name="fasteners"><see cref="Fasteners"/></param>
        public BoltedPlateVM(IPlate plate, List<IFastenerGrid> fasteners)
        {
            // The list is stored by reference, so changes the caller later makes to it show
            // through Fasteners; no null check is made on either argument.
            this.Fasteners = fasteners;
            this.BoltedPlate = plate;
        }

        /// <summary>
        /// Fasteners
        /// </summary>
        public List<IFastenerGrid> Fasteners { get; set; }
        
        /// <summary>
        /// Bolted plate
        /// </summary>
        public IPlate BoltedPlate { get; set; }

        #region IModelItem

        /// <inheritdoc />
        public Guid ContainerID => throw new NotImplementedException();

        /// <inheritdoc />
        public int Id
        {
            get => throw new NotImplementedException();
            set => throw new NotImplementedException();
        }

        /// <inheritdoc />
        public string Name
        {
            get => throw new NotImplementedException();
            set => throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void Modify()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void NotifyAllChanges()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public int CompareTo(object obj)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
