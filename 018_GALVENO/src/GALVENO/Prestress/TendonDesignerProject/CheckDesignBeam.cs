using System.Collections.Generic;
using GALVENO.Services.Common;
using GALVENO.StructModel.StructuralElements;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>The check member of design beams: the beams its validator accepts and the positions they are checked at.</summary>
	public class CheckDesignBeam : ElementWithAttributes, ICheckDesignBeam
	{
		private readonly List<IDesignBeam> groupMembers = new List<IDesignBeam>();

		private readonly List<ICheckDesignBeamPosition> checkPositions = new List<ICheckDesignBeamPosition>();

		public CheckDesignBeam(IValidator validator)
		{
			this.Validator = validator;
		}

		public IValidator Validator { get; }

		public IEnumerable<IDesignBeam> GroupMembers => this.groupMembers;

		public IEnumerable<ICheckDesignBeamPosition> CheckPositions => this.checkPositions;

		/// <summary>Adds the beam when the validator accepts it beside the beams already held.</summary>
		public void AddMember(IDesignBeam designBeam)
		{
			if (!this.groupMembers.Contains(designBeam) && (this.Validator == null || this.Validator.IsCorrect(designBeam, this.groupMembers, null)))
			{
				this.groupMembers.Add(designBeam);
				this.Modify();
			}
		}

		public void RemoveMember(IDesignBeam designBeam)
		{
			if (this.groupMembers.Remove(designBeam))
			{
				this.Modify();
			}
		}

		public void AddCheckPosition(ICheckDesignBeamPosition position)
		{
			this.checkPositions.Add(position);
			this.Modify();
		}

		public void RemoveCheckPosition(ICheckDesignBeamPosition position)
		{
			if (this.checkPositions.Remove(position))
			{
				this.Modify();
			}
		}
	}
}
