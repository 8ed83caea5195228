using System;
using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.Services.Common
{
	/// <summary>Tells whether model items may be grouped together, e.g. the members of one check member.</summary>
	public interface IValidator : ICloneable
	{
		IModelItem LeadingMember { get; set; }

		string LastErrorText { get; }

		bool IsCorrect(IEnumerable<IModelItem> collection, IEnumerable<IModelItem> groupContent, IContainerStorage contStorage);

		bool IsCorrect(IModelItem member, IEnumerable<IModelItem> groupContent, IContainerStorage contStorage);

		bool IsCorrect(IEnumerable<object> collection, IEnumerable<IModelItem> groupContent, IContainerStorage contStorage);

		bool IsCorrect(object member, IEnumerable<IModelItem> groupContent, IContainerStorage contStorage);

		bool ValidateLeadingMember(IContainerStorage storage, bool includeCrossSection);
	}
}
