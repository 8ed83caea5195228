namespace GALVENO.Services.MemberData.Concrete
{
    /// <summary>
    /// The design-code data of a reinforced section, attached to it as an attribute
    /// (IMemberAttributes.GetAttribute). Each code's data derives from it, so the code it was
    /// made for is told by its type (the operations' CheckCodeData).
    /// </summary>
    public interface IReinfSectionData
    {
    }
}
