using System.Collections.Generic;
using Unity;
using FrameModeler.DataProviderService;
using GALVENO.StructModel.Loading;
using SyneLin.Common;
using ResultClassItem = FrameModeler.DataProviderService.ResultClassItem;

namespace SyneLin.PiloModeler
{
	/// <summary>
	/// Wraps a ResultClassData record for editing; every setter raises a change notification so
	/// bound views refresh.
	/// </summary>
	public class ResultClassWr : DiWrapper<ResultClassData>
	{
		[InjectionConstructor]
		public ResultClassWr(IUnityContainer unity) : base(unity) { }

		public string Name
		{
			// Hands out a copy so callers cannot alter the stored name without going through the
			// setter.
			get { return CopyString(myValue.Name); }
			set
			{
				myValue.Name = CopyString(value);
				ChangedOn(null);
			}
		}

		public IList<ResultClassItem> ListItem
		{
			// Read-only view: adding or removing items must go through the setter so the change is
			// announced.
			get { return myValue.ListItem.AsReadOnly(); }
			set
			{
				// Null becomes an empty list, and the incoming list is copied so later edits by
				// the caller do not leak in.
				myValue.ListItem = value == null ? new List<ResultClassItem>() : new List<ResultClassItem>(value);
				ChangedOn(null);
			}
		}

		public TypeResultsClass TypeResultClass
		{
			get { return myValue.TypeResultClass; }
			set
			{
				myValue.TypeResultClass = value;
				ChangedOn(null);
			}
		}

		public override int GetID(ResultClassData from) => from.Id;

		public override void SetID(ResultClassData to, int id) { to.Id = id; }

		public override void Copy(ResultClassData from, ResultClassData to)
		{
			to.Name = CopyString(from.Name);
			to.TypeResultClass = from.TypeResultClass;
			// Items are copied into a new list, so source and target never share one list
			// instance.
			to.ListItem = from.ListItem == null ? new List<ResultClassItem>() : new List<ResultClassItem>(from.ListItem);
		}
	}
}
