using GALVENO.StructModel;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.ConnectionBuilder {
  /// <summary>
  /// Modifies the constant passed to the script.  The result is compliant with what the script expects from the param dictionary.
  /// </summary>
  public class ScriptParamsWrapper {
    /// <summary>
    /// This holds the dictionary passed in rather than a copy, so changes made to it by others are
    /// visible here.
    /// </summary>
    private IDictionary<int, object> mData;

    public ScriptParamsWrapper(IDictionary<int, object> dict) {
      mData = dict;
    }

    public object GetParam(int key) {
      // This throws KeyNotFoundException when the key is absent; there is no default value.
      return mData[key];
    }
  }

  public class SteelMemberModelBuilderParam {
    public SteelMemberModelBuilderParam() {

    }

    /// <summary>
    /// The parameters as a builder starts with them (020's ConnectionReducer2 fills them in).
    /// </summary>
    public static SteelMemberModelBuilderParam GetDefaultParam() {
      return new SteelMemberModelBuilderParam();
    }

    /// <summary>
    /// Whether the model is a 2D joint, and whether that joint is limited to the Eurocode's set of
    /// patterns (020's ConnectionReducer2: the timber and steel joint).
    /// </summary>
    public bool Joint2D { get; set; }

    public bool Joint2DLimitedEuroCodesPatternSet { get; set; }

    /// <summary>
    /// The setters that 020's ConnectionReducer2 fills the parameters through: the context of the
    /// substructure's model, the commands of its design members, and the kind of joint.
    /// </summary>
    public void SetSubStructure(StructModelContext context) {
      Context = context;
    }

    public void SetProperties(Dictionary<int, ConnectionPropData> operations) {
      Operations = operations;
    }

    public void SetJoint2D(bool joint2D) {
      Joint2D = joint2D;
    }

    public void SetJoint2DLimitedEuroCodesPatternSet(bool limited) {
      Joint2DLimitedEuroCodesPatternSet = limited;
    }

    public StructModelContext Context { get; set; }

    public Dictionary<int, ConnectionPropData> Operations { get; set; }

    /// <summary>
    /// This is on unless a caller sets it to false.
    /// </summary>
    public bool WithProthesis { get; set; } = true;

    /// <summary>
    /// <see cref="StructModelSection.FrameView"/>
    /// </summary>
    public bool FrameView { get; set; } = false;

    /// <summary>
    /// Gets or sets filter of operation names applied
    /// </summary>
    public IList<int> OperationFilter { get; set; }
  }
}
