using GALVENO.Collections.Concrete;
using CI.Common;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.DataModel.Edit;
using CI.Geometry3D;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Results;
using GALVENO.Results.Checks;
using GALVENO.StructModel;
using GALVENO.StructModel.Results;
using GALVENO.StructModel.Structure;
using GALVENO.StructModelPresentTypes;
using GALVENO.UI.Common.RawDataConvertedDataBinding;
using GALVENO.UI.Common.ViewModels;
using GALVENO.UI.Common.ViewModels.Checks;
using GALVENO.UI.Services.Prestress.Properties;
using System;
using System.Linq;
using System.Windows;
using SyneLin.OM.Property;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// Represent the datacontext of the <see cref="PrestressUI.Views.CheckPositionsView" />
	/// </summary>
	public class CheckPositionViewModel : NotifyPropertyChangedImpl, IPropertyDataChanged, ICloneable
	{
		#region private members

		/// <summary>
		/// the checked position
		/// </summary>
		private ICheckPositionOnDesignMember1D checkPosition;

		private IStructuralModel structuralModel;

		/// <summary>
		/// Keep the root modeler, necessary for executing algorithms
		/// </summary>
		private IModeler modeler;

		/// <summary>
		/// Association to parent.
		/// </summary>
		private CheckPositionsViewModel parent;

		#endregion

		#region .ctor

		/// <summary>
		/// Initializes a new instance of the <see cref="CheckPositionViewModel" /> class
		/// </summary>
		/// <param name="checkPosition">check position of design member</param>
		public CheckPositionViewModel(IStructuralModel structuralModel, ICheckPositionOnDesignMember1D checkPosition, IModeler modeler)
		{
			this.structuralModel = structuralModel;
			this.checkPosition = checkPosition;
			this.modeler = modeler;
			this.PropertyChanged += this.OnPropertyChanged;
		}

		#endregion .ctor

		public void Release()
		{
			this.PropertyChanged -= this.OnPropertyChanged;
		}

		#region public properties

		/// <summary>
		/// Gets the check position, the actual Check position
		/// </summary>
		public ICheckPositionOnDesignMember1D CheckPosition
		{
			get
			{
				return this.checkPosition;
			}
		}

		public int Index
		{
			get
			{
				// Returns a 1-based position of this item in the parent list, or -1 while no
				// parent has been set through SetParent.
				return this.parent == null ? -1 : this.parent.IndexOf(this) + 1;
			}
		}

		/// <summary>
		/// Gets the description.<br />
		/// For example "3 - 3.02m (Member1)"
		/// </summary>
		public string Description
		{
			get
			{
				string memberInfo = string.Empty;
				GLConverter converter = new GLConverter();
				if (this.checkPosition.OnMember)
				{
					// Starts from the relative leader position; when the check position is
					// relative and maps onto a member, it is scaled by that member's length, so
					// 0.5 on a 6 m member shows as 3.
					double leaderPosition = this.Position;
					IMember1D member1d;
					double position;
					if (this.checkPosition.Relative && this.parent.ActualDesignMember.DesignMemberCheckMemberMapper.LeaderToMember(this.checkPosition.Member, this.checkPosition.RelativePositionOnMember, !(this.checkPosition.RelativePositionOnMember).IsZero(), true, out member1d, out position))
					{
						double memberLength = this.parent.ActualDesignMember.DesignMemberCheckMemberMapper.DesignMember.Member1DLength(member1d);
						leaderPosition = leaderPosition * memberLength;
					}

					// The second conversion of 0 with "signOnly" appends only the unit sign, so
					// the text reads like "3.02m".
					memberInfo = string.Format(" ({0} - {1}{2})", this.Member, converter.Convert(leaderPosition, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture),
						converter.Convert(0d, typeof(double), "signOnly", System.Threading.Thread.CurrentThread.CurrentUICulture));
				}

				// Requires a parent with an actual design member; with no parent this getter
				// throws instead of returning a default.
				return string.Format("{0} - {1}{2}{3}",
						this.parent.ActualDesignMember.Name,
						converter.Convert(this.TotalPosition, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture),
						converter.Convert(0d, typeof(double), "signOnly", System.Threading.Thread.CurrentThread.CurrentUICulture),
						memberInfo);
			}
		}

		/// <summary>
		/// Gets the member number
		/// </summary>
		public string Member
		{
			get
			{
				// A check position that lies only on the design member has no member, so the
				// column stays blank.
				if (this.checkPosition.Member == null)
				{
					return string.Empty;
				}

				double positionOnMember;
				IMember1D member2d;
				// Maps with the relative position on the member and always as relative; if the
				// mapping fails, an empty name is shown rather than a stale one.
				if (!this.parent.ActualDesignMember.DesignMemberCheckMemberMapper.LeaderToMember(this.checkPosition.Member, this.checkPosition.RelativePositionOnMember, !(this.checkPosition.RelativePositionOnMember).IsZero(), true, out member2d, out positionOnMember))
				{
					return string.Empty;
				}

				string member = member2d.Name;
				if (string.IsNullOrEmpty(member))
				{
					// Members without a name fall back to their id, so the column never shows an
					// empty entry for a mapped member.
					member = string.Format("Member no.{0}", member2d.Id.ToString());
				}
				return member;
			}
		}

		/// <summary>
		/// Gets or sets the position of check position, relative in leading design member
		/// </summary>
		public double Position
		{
			get
			{
				// On a member the stored position is converted into the leader's coordinates;
				// otherwise it goes through the design member mapper, and a failed mapping shows
				// as 0.
				if (this.checkPosition.OnMember)
				{
					double leaderPosition;
					IMember1D member2d;
					if (!this.parent.ActualDesignMember.DesignMemberCheckMemberMapper.LeaderToMember(this.checkPosition.Member, this.checkPosition.Position, !(this.checkPosition.Position).IsZero(), this.checkPosition.Relative, out member2d, out leaderPosition))
					{
						return 0d;
					}

					return leaderPosition;
				}
				else
				{
					return this.parent.ActualDesignMember.DesignMemberCheckMemberMapper.MemberPosition(this.checkPosition.Position, true, this.checkPosition.Relative);
				}
			}

			set
			{
				// Clamps the input first: negative values become 0, and relative values are capped
				// at 1, so 1.4 becomes 1 and -0.2 becomes 0.
				double max = Math.Max(0, value);
				if (this.checkPosition.Relative)
				{
					max = Math.Min(max, 1);
				}

				IMember1D member2d;
				double leaderPosition;
				if (this.checkPosition.OnMember)
				{
					// The current member is taken from the stored position before the new value is
					// applied; if the mapping fails, the edit is silently dropped.
					if (!this.parent.ActualDesignMember.DesignMemberCheckMemberMapper.LeaderToMember(this.checkPosition.Member, this.CheckPosition.Position, !(this.CheckPosition.Position).IsZero(), this.checkPosition.Relative, out member2d, out leaderPosition))
					{
						return;
					}

					// An absolute value on a member is capped at that member's length, and an
					// absolute value on the whole design member at the design member's length
					// below.
					if (!this.checkPosition.Relative)
					{
						var memberLength = this.parent.ActualDesignMember.DesignMemberCheckMemberMapper.DesignMember.Member1DLength(member2d);
						max = Math.Min(max, memberLength);
					}

					// The clamped member position is turned back into leader coordinates, which is
					// the form stored in the check position.
					if (!this.parent.ActualDesignMember.DesignMemberCheckMemberMapper.MemberToLeader(member2d, max, !(max).IsZero(), this.checkPosition.Relative, out member2d, out leaderPosition))
					{
						return;
					}
				}
				else
				{
					if (!this.checkPosition.Relative)
					{
						var memberLength = this.parent.ActualDesignMember.DesignMemberCheckMemberMapper.DesignMember.Length;
						max = Math.Min(max, memberLength);
					}

					leaderPosition = this.parent.ActualDesignMember.DesignMemberCheckMemberMapper.LeaderPosition(max, true, this.checkPosition.Relative);
				}

				// The 1e-10 tolerance keeps round trips through the mappers from counting as edits
				// and raising the whole notification chain.
				if (!this.checkPosition.Position.IsEqual(leaderPosition, 1e-10))
				{
					this.checkPosition.Position = leaderPosition;
					this.OnPropertyChanged("Description");
					this.OnPropertyChanged("IsRelative");
					this.OnPropertyChanged("Relative");
					this.OnPropertyChanged("IsOnMember");
					this.OnPropertyChanged("Position");
					this.OnPropertyChanged("TotalPosition");
					// Raising "DeleteResults" triggers OnPropertyChanged below, which clears this
					// position's results and refreshes the design member; dropping it leaves stale
					// results on screen.
					this.OnPropertyChanged("DeleteResults");
					this.OnPropertyChanged("Member");
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the Check Position is in relative position to DesignMember.
		/// </summary>
		[IdeaTranslationKey(PropertyCategory.CheckPosition, "Relative")]
		[IdeaName(Name = nameof(Resources.CheckPositionRelativeName))]
		[CI.DataModel.DataItemProperty(Name = nameof(Resources.CheckPositionRelativeName), Description = nameof(Resources.CheckPositionRelativeDesc))]
		[IdeaDescription(DescriptionResource = typeof(Resources), NameResource = nameof(Resources.CheckPositionRelativeDesc))]
		public string IsRelative
		{
			get
			{
				// Exposed as the strings "True"/"False" for a string-bound editor; any value other
				// than "False" sets Relative to true.
				return this.checkPosition.Relative ? "True" : "False";
			}

			set
			{
				if ((this.checkPosition.Relative ? "True" : "False") != value)
				{
					this.checkPosition.Relative = value == "False" ? false : true;
					this.OnPropertyChanged("IsRelative");
					this.OnPropertyChanged("Relative");
					this.OnPropertyChanged("IsOnMember");
					this.OnPropertyChanged("Position");
					this.OnPropertyChanged("TotalPosition");
					this.OnPropertyChanged("Member");
				}
			}
		}

		/// <summary>
		/// Boolean twin of IsRelative over the same flag; both raise each other's notifications so
		/// the two bindings stay in step.
		/// </summary>
		[IdeaTranslationKey(PropertyCategory.CheckPosition, "Relative")]
		[IdeaName(Name = nameof(Resources.CheckPositionRelativeName))]
		[CI.DataModel.DataItemProperty(Name = nameof(Resources.CheckPositionRelativeName), Description = nameof(Resources.CheckPositionRelativeDesc))]
		[IdeaDescription(DescriptionResource = typeof(Resources), NameResource = nameof(Resources.CheckPositionRelativeDesc))]
		public bool Relative
		{
			get
			{
				return this.checkPosition.Relative;
			}

			set
			{
				if (this.checkPosition.Relative != value)
				{
					this.checkPosition.Relative = value;
					this.OnPropertyChanged("Relative");
					this.OnPropertyChanged("IsRelative");
					this.OnPropertyChanged("IsOnMember");
					this.OnPropertyChanged("Position");
					this.OnPropertyChanged("TotalPosition");
					this.OnPropertyChanged("Member");
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the Check Position is on a particular member or only on DesignMember.<br />
		/// If you set it to True, then a member will be selected and the value will be changed.
		/// </summary>
		public string IsOnMember
		{
			get
			{
				return this.checkPosition.OnMember ? "True" : "False";
			}

			set
			{
				if ((this.checkPosition.OnMember ? "True" : "False") != value)
				{
					// Switching to a member first looks up the member under the current position;
					// if none is found the flag is not changed, and re-raising IsOnMember makes
					// the editor fall back to "False".
					if (value == "True")
					{
						double positionOnMember;
						double leaderPosition;
						this.checkPosition.Member = this.parent.ActualDesignMember.DesignMemberCheckMemberMapper.LeadingDesignMember.GetMember1D(this.checkPosition.Position, this.checkPosition.Relative, true, out positionOnMember, out leaderPosition, 1e-10);
						if (this.checkPosition.Member == null)
						{
							this.OnPropertyChanged("IsOnMember");
							return;
						}
					}

					this.checkPosition.OnMember = value == "False" ? false : true;

					// sets null to member on member = false
					if (!this.checkPosition.OnMember)
					{
						this.checkPosition.Member = null;
					}

					this.OnPropertyChanged("Relative");
					this.OnPropertyChanged("IsRelative");
					this.OnPropertyChanged("IsOnMember");
					this.OnPropertyChanged("Position");
					this.OnPropertyChanged("TotalPosition");
					this.OnPropertyChanged("Member");
				}
			}
		}

        /// <summary>
        /// Gets position of check position, relative in total  design member
        /// </summary>
        public double TotalPosition
        {
            // Always converted as absolute, unlike Position which follows the Relative flag.
            get { return this.parent.ActualDesignMember.DesignMemberCheckMemberMapper.MemberPosition(this.checkPosition.TotalPosition, true, false); }
        }

        /// <summary>
        /// Gets the check value.<br />
        /// If results are faulted, then 0 will be returned.
        /// </summary>
        public double CheckValue
		{
			get
			{
				// A missing parent or design member yields 0 instead of throwing, as does a
				// position with no result yet.
				if (this.parent == null || this.parent.ActualDesignMember == null)
				{
					return 0;
				}

				var checkPositionResult = this.parent.ActualDesignMember.MemberResult[this.CheckPosition];
				if (checkPositionResult != null && checkPositionResult.Result != null)
				{
					return checkPositionResult.Result.CheckValue;
				}

				return 0;
			}
		}

		/// <summary>
		/// Gets result - DesignMemberCheckPositionResult - this wraps check position result (this.PositionResult.Result) with reference to Check Position
		/// </summary>
		public DesignMemberCheckPositionResult PositionResult
		{
			get
			{
				return this.parent.ActualDesignMember.MemberResult[this.CheckPosition];
			}
		}

        /// <summary>
        ///  Gets check postion result, it represent check position result (this.PositionResult.Result.Result)
        /// </summary>
		public CheckResult Result
		{
			get
			{ 
                var positionResult = this.PositionResult;
			    // A position whose result is null reports Ok, so an unchecked position cannot be
			    // told from a passing one here.
			    return positionResult.Result != null ? positionResult.Result.Result : CheckResult.Ok;
			}
		}

		/// <summary>
		/// Gets info if name result is valid. Returns empty string.
		/// </summary>
		public string Info
		{
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets short info if name result is valid. Returns empty string.
		/// </summary>
		public string ShortInfo
		{
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this check is valid. Returns true.
		/// </summary>
		public bool IsValid
		{
			get
			{
				return true;
			}
		}

		#endregion

		#region public methods

		/// <summary>
		/// Deletes check results for actual position
		/// </summary>
		public void DeleteResultsCheckPosition()
		{
			this.PositionResult.Clear();
			this.NotifyPropertyChanged("CheckValue");
			this.NotifyPropertyChanged("Result");
			this.NotifyPropertyChanged("ShortInfo");
			this.NotifyPropertyChanged("Info");
			this.NotifyPropertyChanged("IsValid");
		}

		/// <summary>
		/// Sets parent
		/// </summary>
		/// <param name="parent">new parent</param>
		public void SetParent(CheckPositionsViewModel parent)
		{
			this.parent = parent;
		}

		public object Clone()
		{
			// MemberwiseClone shares structuralModel, modeler, parent and the PropertyChanged
			// handlers; the own handler is moved to the clone and the check position is replaced
			// by a shallow copy.
			CheckPositionViewModel clone = this.MemberwiseClone() as CheckPositionViewModel;
			clone.PropertyChanged -= this.OnPropertyChanged;
			clone.PropertyChanged += clone.OnPropertyChanged;
			if (clone.checkPosition != null)
			{
				clone.checkPosition = (this.checkPosition as ICopyable).GetShallowCopy() as ICheckPositionOnDesignMember1D;
			}

			return clone;
		}

		#endregion

		#region private methods

		/// <summary>
		/// Notifies particular property is changed
		/// </summary>
		/// <param name="property">the name property</param>
		public void NotifyPropertyChanged(string property)
		{
			// A null property name commits the structural model before notifying, so a "refresh
			// all" notification also persists pending edits.
			if (property == null)
			{
				this.structuralModel.Commit();
			}

			this.OnPropertyChanged(property);
		}

		private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only the "DeleteResults" notification raised by this view model itself clears
			// results; every other property change passes through.
			if (sender is CheckPositionViewModel && "DeleteResults".Equals(e.PropertyName))
			{
				this.DeleteResultsCheckPosition();
				if (this.parent != null && this.parent.ActualDesignMember != null)
				{
					this.parent.ActualDesignMember.NotifyPropertyChanged("Positions");
					this.parent.ActualDesignMember.RefreshResults(true);
				}
			}
		}
		#endregion
	}
}
