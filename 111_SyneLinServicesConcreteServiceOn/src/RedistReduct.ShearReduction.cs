/*
 * Holds the shear-reduction helpers of RedistReduct and the support and reduction records they
 * pass around. CalculateReductionForce scales a design shear force by one minus beta, where beta
 * is the load distance over twice the effective depth. SaveShearReductions turns each
 * ShearReduction into a ReductionItem that carries the full and reduced force in the Y or Z
 * component. It orders the item's two ends by where their members sit inside the design member.
 * The nested supports, collections and dictionaries group support data by design member and by
 * direction.
 */
namespace SyneLin.Services.Concrete.ServiceOne
{
  using System;
  using System.Collections.Generic;

  using PrideZa.Diagnostics;
  using GALVENO.Analysis;
  using CI.Common;
  using CI.Common.CheckMember;
  using GALVENO.Concrete.SingleCheckProject.Builder;
  using CI.DataModel;
  using CI.Dm.ProCalc;
  using CI.Geometry2D;
  using CI.Geometry3D;
  using GALVENO.Results.Checks;
  using GALVENO.Services.CheckResults;
  using GALVENO.Services.Common;
  using GALVENO.Services.Common.ServiceOne;
  using GALVENO.Services.Concrete.ServicePoint;
  using GALVENO.Services.Concrete.ServiceOne.Results;
  using GALVENO.Services.Concrete;
  using GALVENO.Services.ConcreteMember;
  using GALVENO.Services.ResultProvider;
  using GALVENO.StructModel.Loading;
  using GALVENO.StructModel.Structure;
  using SyneLin.OpenModel.Labels;
  using SyneLin.OpenModel.Loading;
  using SyneLin.StructModel.Libraries.ConstructionStage;
  

  public abstract partial class RedistReduct : IRedistReduct
  {
    #region Sub classes

    private class ForcesMap : List<ICheckResult1D>
    {
    
    }

    /// <summary>
    /// Two supports count as equal when they share IdRepNode, and the hash uses the same id, so
    /// sets and dictionaries merge supports on one representative node whatever their direction or
    /// other data. A null support throws, because IdRepNode is read without a check.
    /// </summary>
    private sealed class NodeIdEqualityComparer : IEqualityComparer<Support>
    {
      #region IEqualityComparer<Support> Members

      public bool Equals(Support x, Support y)
      {
        return x.IdRepNode == y.IdRepNode;
      }

      public int GetHashCode(Support obj)
      {
        int nodeId = obj.IdRepNode;
        return nodeId.GetHashCode();
      }

      #endregion
    }

    internal class ShearReductionCollection : List<ShearReduction>
    {
    }
    #endregion

  

    #region Methods
    /// <summary>
    /// For each reduction, Force becomes the start force and ReductionForce0 the end force, in the
    /// Vy or Vz component chosen by Projection. Any other projection leaves both forces null, so
    /// that reduction is skipped.
    /// </summary>
    private void SaveShearReductions(DesignMemberWrapper designMember, CombiDescription combiDescription, IList<ShearReduction> shearReductions, ForcesMap forces, ref ReductionItems reductions)
    {
      foreach (ShearReduction reduction in shearReductions)
      {
        // calculate inner force
        InternalForce startForce = null;
        InternalForce endForce = null;
        if (reduction.Projection == Projection2D.Y)
        {
          var force = new InternalForce();
          force.Vy = reduction.Force;
          startForce = force;
          var rForce = new InternalForce();
          rForce.Vy = reduction.ReductionForce0;
          endForce = rForce;
        }
        if (reduction.Projection == Projection2D.Z)
        {
          var force = new InternalForce();
          force.Vz = reduction.Force;
          startForce = force;
          var rForce = new InternalForce();
          rForce.Vz = reduction.ReductionForce0;
          endForce = rForce;
        }

        if (startForce != null && endForce != null)
        {
          // A reduction is dropped only when both forces are empty; a zero start force with a
          // nonzero reduced force is still recorded.
          if (startForce.IsEmpty())
          {
            if (endForce.IsEmpty())
            {
              continue;
            }
          }

          // The member indices inside the design member decide which end becomes the start. For
          // example, if the force member has index 2 and the support member index 1, the support
          // end is taken as the start. If the force member comes first, its end stays the start.
          int designMemberMemberId = designMember.GetMemberIndex(designMember.GetMemberById(reduction.ForceMember.Id));
          int beforeMemberId = designMember.GetMemberIndex(designMember.GetMemberById(reduction.SupportMember.Id));
          var supportMember = reduction.ForceMember;
          var opositeSupportMember = reduction.SupportMember;
          var supportPosition = reduction.ForcePosition;
          var opositeSupportPosition = reduction.SupportPosition;
          if (designMemberMemberId == beforeMemberId)
          {
            // On the same member, start and end are swapped when the support position lies before
            // the force position, so the item runs forward along the member.
            if (reduction.SupportPosition < reduction.ForcePosition)
            {
              supportPosition = reduction.SupportPosition;
              opositeSupportPosition = reduction.ForcePosition;
            }
          }
          else if (designMemberMemberId > beforeMemberId)
          {
            // Only the members and positions are swapped here. StartForce and EndForce still hold
            // the design force and the reduced force.
            supportMember = reduction.SupportMember;
            opositeSupportMember = reduction.ForceMember;
            supportPosition = reduction.SupportPosition;
            opositeSupportPosition = reduction.ForcePosition;
          }

          var item = new ReductionItem();
          item.Projection = reduction.Projection;
          item.StartForce = startForce;
          item.EndForce = endForce;
          item.StartMember = supportMember;
          item.StartPosition = supportPosition;
          item.EndMember = opositeSupportMember;
          item.EndPosition = opositeSupportPosition;
          var m = item;
          reductions.Add(m);
        }
      }
    }

    /// <summary>
    /// Calculate reduction force.
    /// </summary>
    /// <param name="force">Design shear force.</param>
    /// <param name="d">Effective depth.</param>
    /// <param name="av">Distance of the load from the member edge.</param>
    /// <param name="beta">Beta.</param>
    /// <param name="reductionForce">Reduction force.</param>
    /// <returns>Value false means that the distance equals twice the effective depth and no reduction is calculated.</returns>
    private bool CalculateReductionForce(double force, double d, double av, out double beta, out double reductionForce)
    {
      // The comparison uses an absolute tolerance of 1e-10, so an av that differs slightly from
      // 2·d because of rounding also returns false with zeros.
      if (Math.Abs(av - (2 * d)) < 1e-10)
      {
        beta = 0.0;
        reductionForce = 0.0;
        return false;
      }

      // Raises av to exactly 0.5·d when it is smaller or within 1e-10, since load distances below
      // 0.5·d are taken as 0.5·d.
      if (av < 0.5 * d || MathOperations.Equality(av, 0.5 * d, 1e-10))
      {
        av = 0.5 * d;
      }

      // Example: d = 0.4 and av = 0.6 give beta = 0.75, so the reduced force is 0.25·force. With
      // av = 0.1, av is raised to 0.2, which gives beta = 0.25 and a reduced force of 0.75·force.
      beta = av / (2.0 * d);
      reductionForce = force * (1.0 - beta);
      return true;
    }
    #endregion

    #region Nested type: ReductionItem

    /// <summary>
    /// One reduction segment built by SaveShearReductions: the shear projection, the force at each
    /// end, and the member and position of each end, with the lower-indexed member at the start.
    /// </summary>
    private class ReductionItem
    {
      #region Properties

      internal Projection2D Projection { get; set; }

      internal InternalForce StartForce { get; set; }

      internal InternalForce EndForce { get; set; }

      internal IMember1D StartMember { get; set; }

      internal double StartPosition { get; set; }

      internal IMember1D EndMember { get; set; }

      internal double EndPosition { get; set; }

      #endregion
    }
    #endregion

    #region Nested type: ReductionItems

    private class ReductionItems : List<ReductionItem>
    {
    }
    #endregion

    #region Nested type: DesignMemberSupports

    /// <summary>
    /// Pairs a design member wrapper with its supports, kept both as one collection and split into
    /// Y and Z collections.
    /// </summary>
    private sealed class DesignMemberSupports
    {
      #region Properties

      public DesignMemberWrapper DesignMemberWr { get; set; }

      public SupportCollection Supports { get; set; }

      public SupportCollection SupportsY { get; set; }

      public SupportCollection SupportsZ { get; set; }

      #endregion
    }
    #endregion

    #region Nested type: DesignMemberSupportsDictionary

    /// <summary>
    /// The capacity constructor only presizes the dictionary; the keys are the design members.
    /// </summary>
    private sealed class DesignMemberSupportsDictionary : Dictionary<IDesignMember, DesignMemberSupports>
    {
      #region  Constructors

      internal DesignMemberSupportsDictionary(int capacity) : base(capacity)
      {
      }
      #endregion
    }
    #endregion

    #region Nested type: Support

    /// <summary>
    /// Describes one support on a design member, with the member, position and span length on its
    /// left and right sides. SupportInSecondDirection links it to the matching support in the other
    /// buckling direction.
    /// </summary>
    private sealed class Support
    {
      #region Fields

      /// <summary>
      /// Starts as true, so every new support is valid for redistribution until it is set to false.
      /// </summary>
      private bool validForRedistributions = true;
      #endregion

      #region Properties

      public int Id { get; internal set; }

      public int IdRepNode { get; internal set; }

      public int SupportId { get; internal set; }

      public BucklingDirection Direction { get; internal set; }

      public double LeftMemberPosition { get; internal set; }

      public double LeftSpanLength { get; internal set; }

      public IMember1D LeftSpanMember { get; internal set; }

      public double RightMemberPosition { get; internal set; }

      public double RightSpanLength { get; internal set; }

      public IMember1D RightSpanMember { get; internal set; }

      public Support SupportInSecondDirection { get; internal set; }

      public BeamConnectionSupportType Type { get; internal set; }

      public SupportingType SupportingType { get; internal set; }

      public bool ValidForRedistributions
      {
        get {
          return validForRedistributions;
        }
        internal set {
          validForRedistributions = value;
        }
      }

      public double Width { get; internal set; }

      public List<RedistCalcInfo> RedistCalcInfo { get; set; }

      /// <summary>
      /// The list is created on the first add, so RedistCalcInfo stays null for a support that
      /// never receives info, and readers must allow for null.
      /// </summary>
      public void AddRedistCalcInfo(RedistCalcInfo i)
      {
        if (RedistCalcInfo == null)
        {
          RedistCalcInfo = new List<RedistCalcInfo>();
        }

        RedistCalcInfo.Add(i);
      }

      public bool ContainsRedistCalcInfo(RedistCalcInfo i)
      {
        // Returns false when no info was ever added. Otherwise the match uses List.Contains, which
        // relies on the Equals of RedistCalcInfo.
        return RedistCalcInfo != null && RedistCalcInfo.Contains(i);
      }
      #endregion
    }
    #endregion

    #region Nested type: SupportCollection

    private sealed class SupportCollection : List<Support>
    {
      #region  Constructors

      internal SupportCollection(int capacity) : base(capacity)
      {
      }
      #endregion
    }
    #endregion

    #region Nested type: DesignMemberCombinations

    /// <summary>
    /// Maps each design member to the load combinations gathered for it.
    /// </summary>
    private sealed class DesignMemberCombinations : Dictionary<IDesignMember, IList<CombiDescription>>
    {
    }
    #endregion

    #region Nested type: ShearReduction

    /// <summary>
    /// Input record for SaveShearReductions. ForceMember and ForcePosition give the loaded end, and
    /// SupportMember and SupportPosition give the support end. Force is written as the start force,
    /// and ReductionForce0 as the end force.
    /// </summary>
    internal class ShearReduction
    {
      internal Projection2D Projection
      {
        get;
        set;
      }

      internal double Force
      {
        get;
        set;
      }

      internal double ReductionForce0
      {
        get;
        set;
      }

      internal double ReductionForce1
      {
        get;
        set;
      }

      internal double Beta
      {
        get;
        set;
      }

      /// <summary>
      /// Together with EffectiveDepth, this corresponds to the av and d inputs from which
      /// CalculateReductionForce derives beta and the reduced force.
      /// </summary>
      internal double ShearSpan
      {
        get;
        set;
      }

      internal double EffectiveDepth
      {
        get;
        set;
      }

      internal IMember1D ForceMember
      {
        get;
        set;
      }

      internal double ForcePosition
      {
        get;
        set;
      }

      internal IMember1D SupportMember
      {
        get;
        set;
      }

      internal double SupportPosition
      {
        get;
        set;
      }
    }

    #endregion
  }
}
