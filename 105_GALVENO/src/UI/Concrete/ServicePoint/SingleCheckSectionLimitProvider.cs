/*
 * Supplies WPF ValidationRule objects that keep numeric section properties inside fixed intervals,
 * chosen by the object that owns a property and by the property's name. GetValidator is the entry
 * point. It asks a dispatcher, built from the GetValidationRule overload group, for a
 * LimitValidation and may attach a value converter to it. Each typed overload maps property names
 * to a newly built rule with a lower and an upper bound, and returns null for names it does not
 * list. Only the Rectangle2D overload reads shared state: the weakly held Section, whose member
 * type narrows which rectangle properties are limited.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using CI.Common.MultiMethods;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint
{
	/// <summary>
	/// Implements ILimitValueProvider by answering each owner and property-name pair with either an
	/// interval rule or null. Callers must treat null as "no limit for this property", because most
	/// names on most owners get no rule. The Shape*, Trapezoid1 and Rectangle2D rules cap values at
	/// 50.0, with the ShapeOHollow Radius and Thickness capped lower. Every BeamShape* and
	/// CompositeBeam* rule caps values at 30.0. Every rule uses ValueLimiting.LimitToIntervalError,
	/// so the tables differ only in their bounds.
	/// </summary>
	internal class SingleCheckSectionLimitProvider : ILimitValueProvider
	{
		/// <summary>
		/// Each Minimal/Maximal pair below spans 0.01 to 50.0, except the haunch pair, whose floor
		/// is 0.001.
		/// </summary>
		private const double MinimalBeamWidth = 0.01;

		/// <summary>
		/// 50.0 is the upper bound written into the Shape*, Trapezoid1, Rectangle2D and
		/// Rectangle2DHollow rules. The 30.0 cap used by the beam and composite-beam rules has no
		/// constant in this class.
		/// </summary>
		private const double MaximalBeamWidth = 50.0;

		private const double MinimalBeamBridgeWidth = 0.01;

		private const double MaximalBeamBridgeWidth = 50.0;

		private const double MinimalBeamHeight = 0.01;

		private const double MaximalBeamHeight = 50.0;

		private const double MinimalSlabHeight = 0.01;

		private const double MaximalSlabHeight = 50.0;

		private const double MinimalFlangeThickness = 0.01;

		private const double MaximalFlangeThickness = 50.0;

		private const double MinimalWebThickness = 0.01;

		private const double MaximalWebThickness = 50.0;

		/// <summary>
		/// The same 0.01 and 50.0 appear as the Diameter bounds in both the ShapeO and ShapeOHollow
		/// rules.
		/// </summary>
		private const double MinimalCircleDiameter = 0.01;

		private const double MaximalCircleDiameter = 50.0;

		/// <summary>
		/// A tenth of the other minima. The same 0.001 is the floor of every haunch-named property
		/// in the ShapeT* overloads, while their widths and heights keep 0.01.
		/// </summary>
		private const double MinimalHaunch = 0.001;

		private const double MaximalHaunch = 50.0;

		/// <summary>
		/// Held weakly, so this provider does not keep the section alive. Once the section is
		/// collected, Section reads as null and the Rectangle2D overload stops producing any rule.
		/// </summary>
		private WeakReference sectionWeakRef;

		/// <summary>
		/// Built once in the constructor from the GetValidationRule method group. The typed
		/// overloads in this class are never called directly, so this delegate is their only route
		/// in. Its DispatchResult reports whether an overload handled the call, and separately what
		/// that overload returned.
		/// </summary>
		private MultiMethod.Func<object, string, LimitValidation> validationRuleProvider;

		/// <summary>
		/// The getter returns the cast Target of sectionWeakRef, which is null after collection or
		/// when null was assigned. The getter dereferences sectionWeakRef without a check, so
		/// Section has to be assigned before anything reads it, including a request for a
		/// Rectangle2D rule.
		/// </summary>
		internal ISingleCheckSection Section
		{
			get
			{
				// The direct cast could only fail if the target had another type. sectionWeakRef
				// is private and is set only by the setter, which takes an ISingleCheckSection, so
				// that cannot happen through this class.
				return (ISingleCheckSection)sectionWeakRef.Target;
			}
			set
			{
				// Each assignment replaces the weak reference, so the previous section is dropped
				// at once. Assigning null yields a reference whose Target is null, which disables
				// the Rectangle2D rules.
				sectionWeakRef = new WeakReference(value);
			}
		}

		internal SingleCheckSectionLimitProvider()
		{
			// The delegate is created once per provider and reused by every GetValidator call on
			// it.
			validationRuleProvider = Dispatcher.Func<object, string, LimitValidation>(GetValidationRule);
		}

		/// <summary>
		/// Returns null in three cases: no overload handles the owner, the chosen overload does not
		/// list propertyName, or the Rectangle2D overload has no live section. A binding then gets
		/// no rule rather than a permissive one. Name matching is an ordinal, case-sensitive string
		/// comparison, so "diameter" does not match "Diameter". For example, a ShapeO owner with
		/// "Diameter" yields a rule bounded 0.01 to 50.0, and the same owner with "Radius" yields
		/// null.
		/// </summary>
		public ValidationRule GetValidator(object propertyOwner, string propertyName, IValueConverter converter = null)
		{
			LimitValidation limitValidation = GetValidationRule(propertyOwner, propertyName);
			// Both checks matter. A null rule cannot take a converter, and the default null
			// converter leaves the rule's own Converter untouched instead of clearing it. Every
			// successful lookup builds a new LimitValidation, so this assignment affects only the
			// returned instance and never another binding's rule.
			if (limitValidation != null && converter != null)
			{
				limitValidation.Converter = converter;
			}
			return limitValidation;
		}

		/// <summary>
		/// Bridges the untyped public path and the typed overloads. It returns null in two distinct
		/// cases: the dispatcher reports no success, or it succeeds with an overload whose switch
		/// fell through to its discard arm. Callers cannot tell these two cases apart from the
		/// result.
		/// </summary>
		private LimitValidation GetValidationRule(object propertyOwner, string propertyName)
		{
			// The result carries two things: whether an overload handled the call, and that
			// overload's return value. Both are needed to separate "no overload for this owner"
			// from "no rule for this name".
			DispatchResult<LimitValidation> dispatchResult = validationRuleProvider(propertyOwner, propertyName);
			// Success is checked before ReturnValue is read, so the value of a failed dispatch is
			// never used.
			if (!dispatchResult.Success)
			{
				return null;
			}
			return dispatchResult.ReturnValue;
		}

		/// <summary>
		/// The only overload that depends on provider state: limits for a plain rectangle change
		/// with the kind of member the current section checks. Trace: if the member carries
		/// IConcreteMemberData of type Beam, "Height" gets 0.01 to 50.0 and "Width" gets null. If
		/// that attribute is missing, both names get 0.01 to 50.0.
		/// </summary>
		private LimitValidation GetValidationRule(Rectangle2D propertyOwner, string propertyName)
		{
			// A null or collected section disables every rectangle limit, not only the
			// beam-specific one. Even Width and Height then get no rule.
			if (Section == null)
			{
				return null;
			}
			// The member-data attribute may be absent. That case skips the beam branch and falls
			// through to the general Width/Height switch below.
			IConcreteMemberData attribute = Section.CheckMember.GetAttribute<IConcreteMemberData>();
			// Beam and CompositeBeam members share one treatment: only Height is bounded. A width
			// entered for such a member is therefore not checked by this provider.
			if (attribute != null && (attribute.MemberType == MemberType.Beam || attribute.MemberType == MemberType.CompositeBeam))
			{
				// Any name other than Height, Width included, ends the lookup here with null. The
				// general switch below is never consulted for beam or composite-beam members.
				if (!(propertyName == "Height"))
				{
					return null;
				}
				return new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0);
			}
			// Reached for any other member type, or when no IConcreteMemberData is attached. Both
			// dimensions get the same 0.01 to 50.0 interval, and any other name, or a null name,
			// hits the discard arm.
			return propertyName switch
			{
				"Width" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Height" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Only Diameter is limited, to 0.01 to 50.0. A null name compares unequal to "Diameter"
		/// and takes the early null return, just as an unknown name does.
		/// </summary>
		private LimitValidation GetValidationRule(ShapeO propertyOwner, string propertyName)
		{
			if (!(propertyName == "Diameter"))
			{
				return null;
			}
			return new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0);
		}

		/// <summary>
		/// The three caps are tied numerically. Radius's cap of 25.0 is half the 50.0 Diameter cap,
		/// and Thickness's cap of 24.995 sits 0.005 below that Radius cap. Each rule is built from
		/// fixed numbers only, so no rule receives the other properties' current values to compare
		/// against.
		/// </summary>
		private LimitValidation GetValidationRule(ShapeOHollow propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Diameter" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Radius" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 25.0), 
				"Thickness" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 24.995), 
				_ => null, 
			};
		}

		/// <summary>
		/// All six listed names share 0.01 to 50.0. Any other name, including a differently cased
		/// one, returns null, so adding a property to the shape also needs an arm here before it is
		/// validated.
		/// </summary>
		private LimitValidation GetValidationRule(ShapeI propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Bh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Bs" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Th" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Ts" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Tw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// B, H, Th and Sh share 0.01 to 50.0. The ShapeLl overload carries an identical table, so
		/// a limit meant for both owners has to be changed in both places.
		/// </summary>
		private LimitValidation GetValidationRule(ShapeL propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"B" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Th" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Sh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Same four names and bounds as the ShapeL table. Being a separate overload, it does not
		/// pick up edits made to that table.
		/// </summary>
		private LimitValidation GetValidationRule(ShapeLl propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"B" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Th" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Sh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Width, Height, TopFlangeWidth and WallWidth start at 0.01, while the two haunch
		/// properties start at 0.001. A value of 0.005 therefore lies inside the WallHaunch
		/// interval but below the WallWidth interval.
		/// </summary>
		private LimitValidation GetValidationRule(ShapeTBase propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Width" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Height" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"TopFlangeWidth" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"WallWidth" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"WallHaunch" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.001, 50.0), 
				"TopFlangeHaunch" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.001, 50.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Lists the numbered haunches (1 and 2) and the unnumbered WallHaunch and TopFlangeHaunch
		/// together, all with the 0.001 floor. Whichever of these names the owner exposes gets a
		/// rule. The four size properties keep the 0.01 floor.
		/// </summary>
		private LimitValidation GetValidationRule(ShapeTChamferBase propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Width" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Height" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"TopFlangeWidth" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"WallWidth" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"WallHaunch1" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.001, 50.0), 
				"WallHaunch2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.001, 50.0), 
				"TopFlangeHaunch1" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.001, 50.0), 
				"TopFlangeHaunch2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.001, 50.0), 
				"WallHaunch" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.001, 50.0), 
				"TopFlangeHaunch" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.001, 50.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Same six names and bounds as the ShapeTBase table, kept as its own copy.
		/// </summary>
		private LimitValidation GetValidationRule(ShapeTrevBase propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Width" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Height" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"TopFlangeWidth" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"WallWidth" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"WallHaunch" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.001, 50.0), 
				"TopFlangeHaunch" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.001, 50.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Adds WallSpace with the ordinary 0.01 floor. The wall haunches are numbered 1 and 2, but
		/// the top-flange haunch is a single unnumbered name, so "TopFlangeHaunch1" returns null
		/// here. All three haunches use the 0.001 floor.
		/// </summary>
		private LimitValidation GetValidationRule(ShapeTTBase propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Width" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Height" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"TopFlangeWidth" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"WallWidth" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"WallSpace" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"WallHaunch1" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.001, 50.0), 
				"WallHaunch2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.001, 50.0), 
				"TopFlangeHaunch" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.001, 50.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Six names at 0.01 to 50.0. The ShapeZ overload below has exactly the same names and
		/// numbers.
		/// </summary>
		private LimitValidation GetValidationRule(ShapeS propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bt" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Bb" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Tt" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Tb" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Same table as ShapeS. Being a separate overload, it is not changed by edits to that
		/// table.
		/// </summary>
		private LimitValidation GetValidationRule(ShapeZ propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bt" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Bb" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Tt" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Tb" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Five names at 0.01 to 50.0. BeamShapeRevU lists the same five names but caps them at
		/// 30.0.
		/// </summary>
		private LimitValidation GetValidationRule(ShapeU propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"B" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Tb" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Tl" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Tr" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Three names, all 0.01 to 50.0. CompositeBeamTrapezoid uses Bb, Bt and H too, but with a
		/// 30.0 cap and five more names.
		/// </summary>
		private LimitValidation GetValidationRule(Trapezoid1 propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bt" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Bb" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Unlike the Rectangle2D overload, this one never reads Section. Its six limits apply
		/// whatever member is being checked, and even when no section is set.
		/// </summary>
		private LimitValidation GetValidationRule(Rectangle2DHollow propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"B" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Tb" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Tt" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Tl" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				"Tr" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 50.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Beam shapes switch to a 30.0 upper bound. C2, Htf and Htf2 start at 0.0 instead of 0.01,
		/// so a zero value for them sits at the interval's lower end rather than below it. The
		/// other ten names start at 0.01.
		/// </summary>
		private LimitValidation GetValidationRule(BeamShapeBox1 propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bw2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bw3" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"C" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"C2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Htf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Htf2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Hf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hf2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"O" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Same bounds as BeamShapeBox1 except that Htf2 is not listed, so "Htf2" returns null for
		/// this owner. C2 and Htf keep the 0.0 floor, and the other ten names keep 0.01.
		/// </summary>
		private LimitValidation GetValidationRule(BeamShapeBox propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bw2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bw3" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"C" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"C2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Htf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Hf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hf2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"O" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Eleven names with a 30.0 cap, and only Hbfh may go down to 0.0. Btfl and Btfr appear
		/// here alongside Btf, while the variant without "Assym" below lists only Btf.
		/// </summary>
		private LimitValidation GetValidationRule(BeamShapeIHaunchChamferAssym propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bwh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Htfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Htf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Btfl" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Btfr" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Btf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// The same bounds as the Assym table, minus Btfl and Btfr, for nine names in all. Hbfh
		/// alone keeps the 0.0 floor.
		/// </summary>
		private LimitValidation GetValidationRule(BeamShapeIHaunchChamfer propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Htfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Htf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Btf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bwh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// All eleven listed names use 0.01 to 30.0. Hbfh here has the 0.01 floor, unlike the
		/// haunch-chamfer tables above, where Hbfh starts at 0.0.
		/// </summary>
		private LimitValidation GetValidationRule(BeamShapeIrevDegenAdd propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Htfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Btf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"L" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"R" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// A seven-name subset of the DegenAdd table with identical bounds. H2, Hc, L and R are not
		/// listed, so they get no rule for this owner.
		/// </summary>
		private LimitValidation GetValidationRule(BeamShapeIrevDegen propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Htfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Btf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Nine names, all 0.01 to 30.0. Bn3 and Hc3 are listed here but Hn3 is not, the reverse of
		/// BeamShapeZDegen.
		/// </summary>
		private LimitValidation GetValidationRule(BeamShapeIZDegen propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bn" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bn3" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hn" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"L" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hn2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc3" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"R" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Six names at 0.01 to 30.0, none with a zero floor.
		/// </summary>
		private LimitValidation GetValidationRule(BeamShapeLDegen propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bw2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bw3" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bla" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Same five names as the ShapeU table, but with the 30.0 beam cap instead of 50.0. A value
		/// of 40 lies inside the ShapeU interval and outside this one.
		/// </summary>
		private LimitValidation GetValidationRule(BeamShapeRevU propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"B" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Tl" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Tr" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Tb" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Hbf and Hbf3 take the 0.0 floor, and the other six names take 0.01. The S variant below
		/// differs: its Hbf starts at 0.01 and it does not list Bbfh.
		/// </summary>
		private LimitValidation GetValidationRule(BeamShapeTrevChamferHaunchD propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bbfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bbfh2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Hbf2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf3" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Seven names, and only Hbf3 may be 0.0. Because Hbf has the 0.01 floor here, a zero Hbf
		/// lies outside this interval but inside the D variant's.
		/// </summary>
		private LimitValidation GetValidationRule(BeamShapeTrevChamferHaunchS propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf3" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bbfh2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Six names at 0.01 to 30.0. Bc and Bc2 are both listed but Bbf is not, so "Bbf" returns
		/// null for this owner.
		/// </summary>
		private LimitValidation GetValidationRule(BeamShapeTrevDegenAdd propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H3" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bc2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Seven names, and Bbfh alone starts at 0.0. Bc2 is listed without Bc, so "Bc" returns
		/// null here even though the DegenAdd table above has it.
		/// </summary>
		private LimitValidation GetValidationRule(BeamShapeTrevDegen propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bbfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bc2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Eight names, all 0.01 to 30.0. Compared with BeamShapeIZDegen, it lists Hn3 but not Bn3
		/// or Hc3.
		/// </summary>
		private LimitValidation GetValidationRule(BeamShapeZDegen propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bn" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hn" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"L" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hn2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hn3" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"R" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Fourteen names with a 30.0 cap, and Htf, Htf2 and C2 start at 0.0. Unlike BeamShapeBox1,
		/// it also lists H3, which gets the 0.01 floor.
		/// </summary>
		private LimitValidation GetValidationRule(CompositeBeamBox1 propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bw2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bw3" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Htf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Htf2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Hf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hf2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"C" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"C2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"O" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H3" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Same as CompositeBeamBox1 without Htf2, for thirteen names. Htf and C2 keep the 0.0
		/// floor.
		/// </summary>
		private LimitValidation GetValidationRule(CompositeBeamBox propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bw2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bw3" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Htf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Hf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hf2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"C" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"C2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"O" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H3" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Fifteen names, and Hbfh, Htfh, L and R start at 0.0. CompositeBeamShapeIgen gives the
		/// same four names a zero floor but does not list Hn or Bn, so those two get rules only
		/// here.
		/// </summary>
		private LimitValidation GetValidationRule(CompositeBeamIgenT propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Htfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Htf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Btf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"L" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"R" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hn" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bn" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Eight names, all 0.01 to 30.0. Here L has the 0.01 floor, whereas several I-type
		/// composite tables below let L reach 0.0.
		/// </summary>
		private LimitValidation GetValidationRule(CompositeBeamLLeft propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bw2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"L" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bn" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bn2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hn" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Three names, B, H and Hc, each 0.01 to 30.0. Any other name returns null.
		/// </summary>
		private LimitValidation GetValidationRule(CompositeBeamPlate propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"B" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Twelve names, all with the 0.01 floor. It lists Bn3 and Hc3 but not Hn3, the mirror
		/// image of the CompositeBeamRResT table that follows.
		/// </summary>
		private LimitValidation GetValidationRule(CompositeBeamRResT1 propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"B" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bn" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bn2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bn3" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hn" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"L" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hn2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc3" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"R" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Twelve names with the 0.01 floor. It has Hn3 where the RResT1 table has Hc3, so "Hc3"
		/// returns null for this owner.
		/// </summary>
		private LimitValidation GetValidationRule(CompositeBeamRResT propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"B" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bn" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bn2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bn3" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hn" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"L" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hn2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hn3" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"R" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Nine names at 0.01 to 30.0. L and R start at 0.01 here, not at the 0.0 used by the
		/// chamfered composite shapes.
		/// </summary>
		private LimitValidation GetValidationRule(CompositeBeamRT propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"L" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"R" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bn" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hn" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Sixteen names. Hbfh, L and R start at 0.0, while Htfh keeps 0.01, unlike the Igen
		/// tables, where Htfh may also be 0.0. Btfl and Btfr are listed next to Btf.
		/// </summary>
		private LimitValidation GetValidationRule(CompositeBeamShapeChamfAssym propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bwh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Htfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Htf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Btfl" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Btfr" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Btf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"L" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"R" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// The Assym table without Btfl and Btfr, fourteen names in all. The same three names,
		/// Hbfh, L and R, have the 0.0 floor.
		/// </summary>
		private LimitValidation GetValidationRule(CompositeBeamShapeChamf propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bwh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Htfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Htf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Btf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"L" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"R" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Thirteen names, and Hbfh, Htfh, L and R may be 0.0. No Bwh is listed, so that name
		/// returns null for this owner although the chamfered tables bound it.
		/// </summary>
		private LimitValidation GetValidationRule(CompositeBeamShapeIgen propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Htfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Htf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Btf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"L" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"R" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Eighteen names, the largest table in this class. Hbfh, L and R start at 0.0, and Htfh
		/// keeps the 0.01 floor.
		/// </summary>
		private LimitValidation GetValidationRule(CompositeBeamShapeITAssym propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bwh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Htfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Htf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Btfl" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Btfr" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Btf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"L" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"R" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hn" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bn" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Sixteen names: the ITAssym table without Btfl and Btfr, with the same three zero floors.
		/// </summary>
		private LimitValidation GetValidationRule(CompositeBeamShapeIT propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Htfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Htf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Btf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bwh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"L" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"R" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hn" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bn" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Ten names, and only Bwh starts at 0.0. The numbered Bwh2 keeps the 0.01 floor, so zero
		/// is accepted for one and rejected for the other.
		/// </summary>
		private LimitValidation GetValidationRule(CompositeBeamShapeTT propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bwh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bwh2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bs" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Htf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"B" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Eleven names, all 0.01 to 30.0, covering Bw through Bw4 together with Bn and Bn2.
		/// </summary>
		private LimitValidation GetValidationRule(CompositeBeamTLeft propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bw2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bw3" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bw4" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hn" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bn" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bn2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"L" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Eight names with the 0.01 floor and 30.0 cap. A Bb of 40.0 lies inside the Trapezoid1
		/// interval but outside this one.
		/// </summary>
		private LimitValidation GetValidationRule(CompositeBeamTrapezoid propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bb" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bt" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"L" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"R" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Eight names, and Bwh and Htf start at 0.0. All other names use 0.01.
		/// </summary>
		private LimitValidation GetValidationRule(CompositeBeamTresT propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bwh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Hf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Htf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Thirteen names, and only Hbf3 starts at 0.0. Hc and Hc2 are both listed, with the 0.01
		/// floor.
		/// </summary>
		private LimitValidation GetValidationRule(CompositeBeamTrev propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf3" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bbfh2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"L" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"R" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Thirteen names, and Bbfh and Hbf3 start at 0.0. The CompositeBeamTrevResI table below
		/// has the same names and bounds in another order. Arm order has no effect, because every
		/// arm tests a distinct constant.
		/// </summary>
		private LimitValidation GetValidationRule(CompositeBeamTrevResI1 propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bbfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bbfh2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf3" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"L" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"R" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// The same content as the TrevResI1 table, held separately, so a change to one does not
		/// reach the other.
		/// </summary>
		private LimitValidation GetValidationRule(CompositeBeamTrevResI propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bbfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bbfh2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf3" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"L" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"R" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Ten names, all with the 0.01 floor. Bbfh starts at 0.01 here, whereas the TrevResI
		/// tables allow 0.0 for it.
		/// </summary>
		private LimitValidation GetValidationRule(CompositeBeamTrevResR1 propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bbfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bc2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H3" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Eleven names with the 0.01 floor. It lists Htfh, Hc, Btf, L and R, none of which the
		/// TrevResR1 table has, and lacks that table's Bbfh, Bc2, H3 and Bc.
		/// </summary>
		private LimitValidation GetValidationRule(CompositeBeamTrevResR propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Htfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Btf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"L" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"R" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}

		/// <summary>
		/// Fifteen names, and Bbfh, Hbf and Hbf3 start at 0.0. This is the only CompositeBeamTrev*
		/// table in which Hbf itself may be zero.
		/// </summary>
		private LimitValidation GetValidationRule(CompositeBeamTrevT propertyOwner, string propertyName)
		{
			return propertyName switch
			{
				"Bbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bbfh" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bbfh2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Hbf2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hbf3" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.0, 30.0), 
				"Bw" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H2" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Hn" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bn" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"H" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"L" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"R" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				"Bc" => new LimitValidation(null, ValueLimiting.LimitToIntervalError, 0.01, 30.0), 
				_ => null, 
			};
		}
	}
}
