/*
 * Enum of two values, Member (0) and SinglePlate (1), numbered in declaration order.
 */
namespace SyneLin.Connections.Data
{
    public enum DefineBy { Member, SinglePlate }
}
