namespace SyneLin.WsLib
{
    /// <summary>
    /// The kind of value a parameter (<see cref="DataRec"/>, <see cref="DefineRec"/>) holds. The
    /// parts read one kind under several names (an int definition is the parameter services' TInt,
    /// a double one their TDouble or TReal and the wizard's Number_Double, a group header their
    /// TNone or NotUsed, an object definition, which <see cref="DefineRec.TypeValue"/> reads as
    /// XSPECIAL, their TObject, DiagramList or ObjectFromJson, and an object record the connection
    /// tools' XmlObject, Object or Unit): the names of one kind share its value.
    /// </summary>
    public enum TypeValue
    {
        Unknown,
        TNone, NotUsed = TNone, Header = TNone,
        TInt, Int = TInt, Integer = TInt, INT = TInt,
        TReal, TDouble = TReal, Double = TReal, DOUBLE = TReal, Number_Double = TReal,
        TBool, Bool = TBool, Boolean = TBool, BOOL = TBool,
        TString, String = TString, STRING = TString,
        TEnum, Enum = TEnum, ENUM = TEnum, Combo = TEnum,
        TObject, Object = TObject, XmlObject = TObject, XSPECIAL = TObject, ObjectFromJson = TObject, DiagramList = TObject, Unit = TObject,
        TExpression,
    }
}
