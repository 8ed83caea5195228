namespace SyneLin.Services.DataProvider.Results
{
  /// <summary>
  /// The member order fixes each underlying value from OverallCheck = 0 up to
  /// StressLimitationTendon = 33. Inserting or reordering members shifts every stored or indexed
  /// value after the change.
  /// </summary>
  public enum CheckResultInx
  {
    OverallCheck,
    Capacity,
    Response,
    Shear,
    Torsion,
    Interaction,
    StressLimitation,
    CrackWidth,
    Detailing,
    CapacityMyu,
    CapacityMzu,
    CapacityNu,
    Deflection,
    /// <summary>
    /// The numbered Value members follow their parent check in fixed groups: three for shear and
    /// torsion, two for interaction, and four for crack width and stress limitation.
    /// </summary>
    ShearValue1,
    ShearValue2,
    ShearValue3,
    TorsionValue1,
    TorsionValue2,
    TorsionValue3,
    InteractionValue1,
    InteractionValue2,
    CrackWidthValue1,
    CrackWidthValue2,
    CrackWidthValue3,
    CrackWidthValue4,
    StressLimitationValue1,
    StressLimitationValue2,
    StressLimitationValue3,
    StressLimitationValue4,
    Fatigue,
    BrittleFailure,
    StressLimitationConcrete,
    StressLimitationReinforcement,
    StressLimitationTendon
  }
}
