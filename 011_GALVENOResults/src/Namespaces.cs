// The common engineering services namespace that 011's result storage files import; they use no
// type from it. Declaring it lets those files compile as they are written.
namespace EngineeringCommonServices
{
}
