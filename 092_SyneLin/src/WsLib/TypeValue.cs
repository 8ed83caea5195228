namespace SyneLin.WsLib
{
    /// <summary>
    /// The kind of value a parameter (<see cref="DataRec"/>, <see cref="DefineRec"/>) holds; a
    /// definition stores it by name (<see cref="DefineRec.Type"/>), so each name is its own kind.
    /// </summary>
    public enum TypeValue
    {
        Unknown, NotUsed, Header,
        Int, Integer, INT, Double, DOUBLE, Number_Double, Bool, Boolean, BOOL, String, STRING,
        Enum, ENUM, Combo, Object, XmlObject, ObjectFromJson, XSPECIAL, Unit, DiagramList,
        TNone, TInt, TReal, TDouble, TBool, TString, TEnum, TObject, TExpression
    }
}
