/*
 * Wraps a ReinforData held by the DiWrapper base, and each property setter raises a change
 * notification. CommandId, Name, IsActive and IsOptimized map to fields of that object, and Data
 * links it to a ReinforSetupData. OnUpdate swaps in new setup data and, if SaveOnlyData fails,
 * restores the old data through CommitBackData. Both commit paths flush pending recorder changes
 * first, then serialize, and fall back to the recorder when the flush fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.WsLib;
using Unity;

namespace DRDModeler.DRDPlugIn
{
	public class ReinforWr : DiWrapper<ReinforData>
	{
		[InjectionConstructor]
		public ReinforWr(IUnityContainer unity) : base(unity)
		{ }


		public Guid CommandId
		{
			get { return myValue.Id; }
			set
			{
				myValue.Id = value;
				// Changing the id drops the attached setup data, so Data reads null until it is
				// assigned again.
				myValue.ReinforSetupData = null;
				OnPropertyChanged();
			}
		}

		public string Name
		{
			get { return myValue.Name; }
			set
			{
				myValue.Name = value;
				OnPropertyChanged();
			}
		}

		public bool IsActive
		{
			get { return myValue.Active; }
			set
			{
				myValue.Active = value;
				OnPropertyChanged();
			}
		}

		public bool IsOptimized
		{
			get { return myValue.IsOptimized; }
			set
			{
				myValue.IsOptimized = value;
				OnPropertyChanged();
			}
		}


		public LibItemData Data
		{
			get
			{
				if (myValue.ReinforSetupData == null)
					return null;
				else
				{
					return (LibItemData)(myValue.ReinforSetupData);
				}
			}
			set
			{
				// This is a reference comparison, so assigning the same object raises no
				// notification.
				if (myValue.ReinforSetupData != value)
				{
					if (value != null)
					{
						// A non-null value that is not a ReinforSetupData makes this cast throw
						// InvalidCastException.
						myValue.ReinforSetupData = (ReinforSetupData)(value);
					}
					else
					{
						myValue.ReinforSetupData = null;
					}

					OnPropertyChanged();
				}
			}
		}


		override public int GetID(ReinforData from)
		{
			return from.WSId;
		}

		override public void SetID(ReinforData to, int id)
		{
			to.WSId = id;
		}

		override protected void ClearTempData() { }

		override public void Copy(ReinforData from, ReinforData to)
		{
			from.CopyTo(to);
		}

        internal void OnUpdate(LibItemData newData)
        {
            // The previous data is kept so that a failed SaveOnlyData can put it back before
            // committing.
            LibItemData backup = Data;
            Data = newData;
            if(!SaveOnlyData())
            {
				Data = backup;
                CommitBackData();
            }
        }


        private void CommitBackData()
		{
            IWrDataRecorder rec = Unity.Resolve<IWrDataRecorder>();
            bool saved = false;
			if (rec != null)
            {
                // If the flush fails, a keep-alive request is queued instead, and the recorder
                // serializes after the data below.
                if (rec.FlushRequestChanges())
				    saved = true;
				else
                    rec.EnqueueRequest(WaitRequest.Set(TaskIdent.KeepAlive, Tunes.t(TunesKeys.PreserveChanges)));
            }

            SerializeData();
			if(!saved && rec != null)
                rec.Serialize(false);
		}

		public Boolean Commit()
		{
			// With no recorder resolved, Commit serializes and returns true.
			bool saved = true;
            IWrDataRecorder rec = Unity.Resolve<IWrDataRecorder>();
			bool flushed = false;
			if (rec != null)
            {
				if (rec.FlushRequestChanges())
				{
					flushed = true;
				}
				else
                    rec.EnqueueRequest(WaitRequest.Set(TaskIdent.KeepAlive, Tunes.t(TunesKeys.PreserveChanges)));
            }

			SerializeData();
			// Without a successful flush, the result is false when AttachRequest returns. The
			// callback sets saved to true only if it runs with true before the return statement
			// reads it.
			if (!flushed && rec != null)
			{
				saved = false;
				rec.AttachRequest(Tunes.t(TunesKeys.LostConnection), (bb) =>
				{
					if(bb)
					{
						saved = true;
                        rec.Serialize(false);
                    }
                });
            }
            return saved;
        }
	}
}
