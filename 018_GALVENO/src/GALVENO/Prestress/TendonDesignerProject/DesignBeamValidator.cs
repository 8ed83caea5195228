/*
 * Validates group membership by accepting any non-null item that implements IDesignBeam and
 * rejecting everything else. The collection overloads stop and return false at the first rejected
 * item. The first accepted item becomes LeadingMember and stays so, because later calls only fill
 * it while it is null.
 */
using System;
using System.Collections.Generic;
using CI.DataModel;
using GALVENO.Services.Common;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// Trieda, ktora kontroluje, ci sa prvky mozu dat do skupiny 
	/// </summary>
	[Obsolete]
	class DesignBeamValidator : IValidator
	{
		#region Ctors

		/// <summary>
		/// Constructor
		/// </summary>
		public DesignBeamValidator()
		{
			TestSameLength = false;
		}

		#endregion Ctors

		#region Properties

		/// <summary>
		/// Leading member of group
		/// </summary>
		public IModelItem LeadingMember
		{
			get { return leadingDesignBeam; }
			// The as cast stores null for anything that is not a design beam, so assigning such a
			// value clears the leading member.
			set { leadingDesignBeam = value as IDesignBeam; }
		}
		private IDesignBeam leadingDesignBeam;

		/// <summary>
		/// Test same length of group
		/// </summary>
		public bool TestSameLength { get; set; }

		/// <summary>
		/// Error message
		/// </summary>
		public string LastErrorText { get; private set; }

		#endregion Properties

		#region IValidator Members


		public bool IsCorrect(IEnumerable<IModelItem> collection, IEnumerable<IModelItem> groupContent, IContainerStorage contStorage)
		{
			foreach (IModelItem item in collection)
			{
				if (!IsCorrect(item, groupContent, contStorage))
				{
					return false;
				}
			}
			return true;
		}

		public bool IsCorrect(IModelItem member, IEnumerable<IModelItem> groupContent, IContainerStorage contStorage)
		{
			if (member == null)
				return false;
			if (!(member is IDesignBeam))
				return false;

			// Only the first successful check sets the leader. Example: checking beams A and then
			// B leaves A as LeadingMember.
			if (LeadingMember == null)
			{
				LeadingMember = member;
			}
			return true;
		}

		public bool IsCorrect(IEnumerable<object> collection, IEnumerable<IModelItem> groupContent, IContainerStorage contStorage)
		{
			// foreach casts each element to IModelItem. An element of another type throws
			// InvalidCastException instead of giving false, while a null element passes the cast
			// and is then rejected.
			foreach (IModelItem item in collection)
			{
				if (!IsCorrect(item, groupContent, contStorage))
				{
					return false;
				}
			}
			return true;
		}

		public bool IsCorrect(object member, IEnumerable<IModelItem> groupContent, IContainerStorage contStorage)
		{
			return IsCorrect(member as IModelItem, groupContent, contStorage);
		}

		public bool ValidateLeadingMember(IContainerStorage storage, bool includeCrossSection)
		{
			return true;
		}

		#endregion IValidator Members

		#region ICloneable Members

		/// <summary>
		/// MemberwiseClone is shallow. The clone shares the same leading design beam reference and
		/// copies TestSameLength and LastErrorText.
		/// </summary>
		public virtual object Clone()
		{
			return MemberwiseClone();
		}

		#endregion ICloneable Members

	}
}
