/*
 * Defines fifteen prestress-loss non-conformity issues and a setup that registers them. Each issue
 * class fixes its severity to Error in its constructor, returns a constant description and reports
 * the runtime GUID of its own type as its identity. NonConformitySetupPrestress creates one
 * instance of every issue class while it is being constructed and stores it in the inherited
 * knownIssues collection under that same GUID, so a GUID taken from any issue leads back to an
 * instance of its class. Seven issues describe loss input checks and eight describe loss solution
 * cases, and every type here is marked obsolete.
 */
using System;
using CI.DataModel;

namespace GALVENO.Services.NonConformity.Prestress
{
  /// <summary>
  /// The attribute has no message and no error flag, so code that still uses these types compiles
  /// and only gets a warning.
  /// </summary>
  [Obsolete()]
  public class PrestressLossInputErr1 : NonConformityIssue
  {
    /// <summary>
    /// The severity is assigned here rather than passed in, so every instance of this issue reports
    /// an Error, whoever creates it.
    /// </summary>
    public PrestressLossInputErr1() {
      this.Severity = NonConformitySeverity.Error;
    }

    /// <summary>
    /// The text is a constant with no placeholders, so each occurrence of this issue gives the same
    /// message whatever values caused it.
    /// </summary>
    public override string Description {
      get {
        return "Loss input - initial tendon stress and stress during correction of stress relaxation must be equal each other for type 3 of stressing sequence";
      }
    }

    /// <summary>
    /// The GUID comes from the concrete type, not from the instance, so all instances share one
    /// identity. It equals the key under which NonConformitySetupPrestress.Init registers this
    /// class.
    /// </summary>
    protected override Guid GetMyGuid() {
      return typeof(PrestressLossInputErr1).GUID;
    }
  }

  //----------------------------------------------------------------------------

  [Obsolete()]
  public class PrestressLossInputErr2 : NonConformityIssue
  {
    public PrestressLossInputErr2() {
      this.Severity = NonConformitySeverity.Error;
    }

    /// <summary>
    /// This one issue covers two separate rules: a negative stress, and all initial stresses being
    /// zero or below when short-term relaxation is not assumed. The message alone does not say
    /// which rule failed.
    /// </summary>
    public override string Description {
      get {
        return "Loss input - tendon stress must not be a negative value; if short-term relaxation is not assumed, at least one of initial stresses must be greater than zero";
      }
    }

    protected override Guid GetMyGuid() {
      return typeof(PrestressLossInputErr2).GUID;
    }
  }

  //----------------------------------------------------------------------------

  [Obsolete()]
  public class PrestressLossInputErr3 : NonConformityIssue
  {
    public PrestressLossInputErr3() {
      this.Severity = NonConformitySeverity.Error;
    }

    /// <summary>
    /// The text names no single quantity or rule, only the relaxation-correction input as a whole.
    /// </summary>
    public override string Description {
      get {
        return "Loss input - input data for correction of stress relaxation are not correct";
      }
    }

    protected override Guid GetMyGuid() {
      return typeof(PrestressLossInputErr3).GUID;
    }
  }

  //----------------------------------------------------------------------------

  [Obsolete()]
  public class PrestressLossInputErr4 : NonConformityIssue
  {
    public PrestressLossInputErr4() {
      this.Severity = NonConformitySeverity.Error;
    }

    /// <summary>
    /// Pairs with PrestressLossInputErr7, which reports the same anchorage-set problem at the
    /// beginning of the tendon. The two messages differ only in which end they name.
    /// </summary>
    public override string Description {
      get {
        return "Loss input - anchorage set at the end of the tendon is not correct";
      }
    }

    protected override Guid GetMyGuid() {
      return typeof(PrestressLossInputErr4).GUID;
    }
  }

  //----------------------------------------------------------------------------

  [Obsolete()]
  public class PrestressLossInputErr5 : NonConformityIssue
  {
    public PrestressLossInputErr5() {
      this.Severity = NonConformitySeverity.Error;
    }

    /// <summary>
    /// By this wording, a friction coefficient of zero is accepted and only values below zero are
    /// reported. The modulus rule in PrestressLossInputErr6 rejects zero as well.
    /// </summary>
    public override string Description {
      get {
        return "Loss input - coefficient of friction must not be a negative value";
      }
    }

    protected override Guid GetMyGuid() {
      return typeof(PrestressLossInputErr5).GUID;
    }
  }

  //----------------------------------------------------------------------------

  [Obsolete()]
  public class PrestressLossInputErr6 : NonConformityIssue
  {
    public PrestressLossInputErr6() {
      this.Severity = NonConformitySeverity.Error;
    }

    public override string Description {
      get {
        return "Loss input - modulus of elasticity must be greater than zero";
      }
    }

    protected override Guid GetMyGuid() {
      return typeof(PrestressLossInputErr6).GUID;
    }
  }

  //----------------------------------------------------------------------------

  [Obsolete()]
  public class PrestressLossInputErr7 : NonConformityIssue
  {
    public PrestressLossInputErr7() {
      this.Severity = NonConformitySeverity.Error;
    }

    public override string Description {
      get {
        return "Loss input - anchorage set at the beginning of the tendon is not correct";
      }
    }

    protected override Guid GetMyGuid() {
      return typeof(PrestressLossInputErr7).GUID;
    }
  }

  //----------------------------------------------------------------------------

  [Obsolete()]
  public class PrestressLossSolutionErr1 : NonConformityIssue
  {
    public PrestressLossSolutionErr1() {
      this.Severity = NonConformitySeverity.Error;
    }

    /// <summary>
    /// This is a result check, not an input check: stress carried with friction from one end gave
    /// more than the stress entered at the other end. Friction losses can only lower stress, so
    /// they cannot produce such a result.
    /// </summary>
    public override string Description {
      get {
        return "Loss solution - stress at one of tendon ends calculated from opposite tendon end taking into account frictional losses is higher than input tendon stress";
      }
    }

    protected override Guid GetMyGuid() {
      return typeof(PrestressLossSolutionErr1).GUID;
    }
  }

  //----------------------------------------------------------------------------

  [Obsolete()]
  public class PrestressLossSolutionErr2 : NonConformityIssue
  {
    public PrestressLossSolutionErr2() {
      this.Severity = NonConformitySeverity.Error;
    }

    /// <summary>
    /// Like PrestressLossSolutionErr3 to PrestressLossSolutionErr6, this describes a combination of
    /// stressing order and affected lengths that the solution does not expect, rather than faulty
    /// input.
    /// </summary>
    public override string Description {
      get {
        return "Loss solution - tendon stressed from both ends; unexpected variant of lengths affected by friction and anchorage set loss";
      }
    }

    protected override Guid GetMyGuid() {
      return typeof(PrestressLossSolutionErr2).GUID;
    }
  }

  //----------------------------------------------------------------------------

  [Obsolete()]
  public class PrestressLossSolutionErr3 : NonConformityIssue
  {
    public PrestressLossSolutionErr3() {
      this.Severity = NonConformitySeverity.Error;
    }

    public override string Description {
      get {
        return "Loss solution - tendon stressed from it's beginning, anchorage set loss appears over the whole length of tendon; unexpected type of segment geometry";
      }
    }

    protected override Guid GetMyGuid() {
      return typeof(PrestressLossSolutionErr3).GUID;
    }
  }

  //----------------------------------------------------------------------------

  [Obsolete()]
  public class PrestressLossSolutionErr4 : NonConformityIssue
  {
    public PrestressLossSolutionErr4() {
      this.Severity = NonConformitySeverity.Error;
    }

    /// <summary>
    /// PrestressLossSolutionErr4 and PrestressLossSolutionErr5 describe the same restressing
    /// sequence. They differ in whether the anchorage-set loss at the beginning reaches the point
    /// of minimum stress.
    /// </summary>
    public override string Description {
      get {
        return "Loss solution - tendon stressed from both ends, then anchored at beginning, and restressed at the end, anchorage set losses disappear along the length of tendon and do not reach the point of minimum stress; unexpected type of segment geometry";
      }
    }

    protected override Guid GetMyGuid() {
      return typeof(PrestressLossSolutionErr4).GUID;
    }
  }

  //----------------------------------------------------------------------------

  [Obsolete()]
  public class PrestressLossSolutionErr5 : NonConformityIssue
  {
    public PrestressLossSolutionErr5() {
      this.Severity = NonConformitySeverity.Error;
    }

    public override string Description {
      get {
        return "Loss solution - tendon stressed from both ends, then anchored at beginning, and restressed at the end, anchorage set loss at the beginning reach the point of minimum stress and the loss appears along the whole length of tendon; unexpected type of segment geometry";
      }
    }

    protected override Guid GetMyGuid() {
      return typeof(PrestressLossSolutionErr5).GUID;
    }
  }

  //----------------------------------------------------------------------------

  [Obsolete()]
  public class PrestressLossSolutionErr6 : NonConformityIssue
  {
    public PrestressLossSolutionErr6() {
      this.Severity = NonConformitySeverity.Error;
    }

    /// <summary>
    /// This is the broadest of the unexpected-variant messages, since it names neither a specific
    /// stressing order nor a segment geometry.
    /// </summary>
    public override string Description {
      get {
        return "Loss solution - unexpected variant of tendon stressing and of lengths affected by friction and anchorage set loss";
      }
    }

    protected override Guid GetMyGuid() {
      return typeof(PrestressLossSolutionErr6).GUID;
    }
  }

  //----------------------------------------------------------------------------

  [Obsolete()]
  public class PrestressLossSolutionErr7 : NonConformityIssue
  {
    public PrestressLossSolutionErr7() {
      this.Severity = NonConformitySeverity.Error;
    }

    /// <summary>
    /// Unlike the unexpected-variant issues, this is a named case that is left unanalysed on
    /// purpose, and the text tells the user what input to change. PrestressLossSolutionErr8 is the
    /// same case with the ends swapped, and both still report Error severity.
    /// </summary>
    public override string Description {
      get {
        return "Loss solution - tendon is stressed from both ends, then anchored at beginning, and restressed at the end. Anchorage set loss at the beginning does not reach the point of minimum stress, anchorage set loss at the end does reach the point of minimum stress. This variant is not effective and is not analysed by the program. It is recommended to decrease anchorage set loss at the end of tendon.";
      }
    }

    protected override Guid GetMyGuid() {
      return typeof(PrestressLossSolutionErr7).GUID;
    }
  }

  //----------------------------------------------------------------------------

  [Obsolete()]
  public class PrestressLossSolutionErr8 : NonConformityIssue
  {
    public PrestressLossSolutionErr8() {
      this.Severity = NonConformitySeverity.Error;
    }

    public override string Description {
      get {
        return "Loss solution - tendon is stressed from both ends, then anchored at the end, and restressed at the beginning. Anchorage set loss at the end does not reach the point of minimum stress, anchorage set loss at the beginning does reach the point of minimum stress. This variant is not effective and is not analysed by the program. It is recommended to decrease anchorage set loss at the beginning of tendon.";
      }
    }

    protected override Guid GetMyGuid() {
      return typeof(PrestressLossSolutionErr8).GUID;
    }
  }

  //----------------------------------------------------------------------------

  [Obsolete()]
  public class NonConformitySetupPrestress : NonConformitySetup
  {
    public NonConformitySetupPrestress() {
      this.Init();
    }

    /// <summary>
    /// The constructor calls this, so the registry is filled as soon as the setup exists, and
    /// calling it again would add each GUID a second time. Each key comes from typeof of the same
    /// class that is created on that line, so it matches what that instance's GetMyGuid returns.
    /// </summary>
    protected void Init() {
      this.knownIssues.Add(typeof(PrestressLossInputErr1).GUID, new PrestressLossInputErr1());
      this.knownIssues.Add(typeof(PrestressLossInputErr2).GUID, new PrestressLossInputErr2());
      this.knownIssues.Add(typeof(PrestressLossInputErr3).GUID, new PrestressLossInputErr3());
      this.knownIssues.Add(typeof(PrestressLossInputErr4).GUID, new PrestressLossInputErr4());
      this.knownIssues.Add(typeof(PrestressLossInputErr5).GUID, new PrestressLossInputErr5());
      this.knownIssues.Add(typeof(PrestressLossInputErr6).GUID, new PrestressLossInputErr6());
      this.knownIssues.Add(typeof(PrestressLossInputErr7).GUID, new PrestressLossInputErr7());
      this.knownIssues.Add(typeof(PrestressLossSolutionErr1).GUID, new PrestressLossSolutionErr1());
      this.knownIssues.Add(typeof(PrestressLossSolutionErr2).GUID, new PrestressLossSolutionErr2());
      this.knownIssues.Add(typeof(PrestressLossSolutionErr3).GUID, new PrestressLossSolutionErr3());
      this.knownIssues.Add(typeof(PrestressLossSolutionErr4).GUID, new PrestressLossSolutionErr4());
      this.knownIssues.Add(typeof(PrestressLossSolutionErr5).GUID, new PrestressLossSolutionErr5());
      this.knownIssues.Add(typeof(PrestressLossSolutionErr6).GUID, new PrestressLossSolutionErr6());
      this.knownIssues.Add(typeof(PrestressLossSolutionErr7).GUID, new PrestressLossSolutionErr7());
      this.knownIssues.Add(typeof(PrestressLossSolutionErr8).GUID, new PrestressLossSolutionErr8());
    }
  }
}
