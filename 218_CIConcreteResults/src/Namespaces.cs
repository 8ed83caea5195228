// The concrete results namespace that 110's result tables (and concrete parts) import; the tables
// use no type from it. Declaring it lets those files compile as they are written.
namespace CI.ConcreteResults
{
}
