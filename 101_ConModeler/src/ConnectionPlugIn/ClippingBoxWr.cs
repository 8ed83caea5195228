/*
 * Wraps a clipping box record for editing. Each property setter writes straight into the wrapped
 * record and marks the wrapper changed with ChangedOn, and Commit later pushes the accumulated
 * changes inside an edit transaction. The Copy, GetID and SetID overrides tell the generic wrapper
 * base how to duplicate records and how to read or assign their identifiers.
 */
using System.Linq;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.OpenModel;
using SyneLin.Plugin;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
    public class ClippingBoxWr : DiWrapper<ClippingBoxData>
    {
        [InjectionConstructor]
        public ClippingBoxWr(IUnityContainer unity) : base(unity) { }

        /// <summary>
        /// Every setter marks the wrapper changed even when the new value equals the old one, so a
        /// later Commit still acts on it.
        /// </summary>
        public string Name
        {
            get { return myValue.Name; }
            set
            {
                myValue.Name = value;
                ChangedOn();
            }
        }
        public SelectOpCmdWithFilterSwitchProp PlateIdent
        {
            get { return myValue.PlateIdent; }
            set
            {
                myValue.PlateIdent = value;
                ChangedOn();
            }
        }

        /// <summary>
        /// The six box extents are stored as given, with no ordering check between Left and Right,
        /// Top and Bottom, or Front and Back.
        /// </summary>
        public double Left
        {
            get { return myValue.Left; }
            set
            {
                myValue.Left = value;
                ChangedOn();
            }
        }

        public double Top
        {
            get { return myValue.Top; }
            set
            {
                myValue.Top = value;
                ChangedOn();
            }
        }

        public double Right
        {
            get { return myValue.Right; }
            set
            {
                myValue.Right = value;
                ChangedOn();
            }
        }

        public double Bottom
        {
            get { return myValue.Bottom; }
            set
            {
                myValue.Bottom = value;
                ChangedOn();
            }
        }

        public double Front
        {
            get { return myValue.Front; }
            set
            {
                myValue.Front = value;
                ChangedOn();
            }
        }

        public double Back
        {
            get { return myValue.Back; }
            set
            {
                myValue.Back = value;
                ChangedOn();
            }
        }

        public bool Reverse
        {
            get { return myValue.Reverse; }
            set
            {
                myValue.Reverse = value;
                ChangedOn();
            }
        }


        public void Commit()
        {
            // Does nothing unless a setter has run since the last update; if the recorder already
            // has an open transaction, nothing is opened or saved here either.
            if (IsChanged)
            {
                var recorder = this.Context.Resolve<IWrDataRecorder>();
                if (!recorder.IsOpened)
                {
                    // Open, CanUpdate and Save must stay in this order so the update runs inside
                    // the edit transaction opened under the connection-input task.
                    recorder?.Open(TaskTable.TransactionID(TaskIdent.CONNECTION_INPUT, "Edit"));
                    CanUpdate();
                    recorder?.Save(true);
                }
            }
        }
        override public void Copy(ClippingBoxData from, ClippingBoxData to)
        {
            ClippingBoxData.Copy(from, to);
        }

        override public int GetID(ClippingBoxData from)
        {
            return from.Id;
        }

        override public void SetID(ClippingBoxData to, int id)
        {
            to.Id = id;
        }

        override protected void ClearTempData()
        {
        }


    }
}
