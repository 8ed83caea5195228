// A namespace that 017's SteelSetupECEN imports (a using line) but from which it takes no type.
// Declaring it lets the file compile as it is written.
namespace GALVENO.Services.SteelSetup.Ec3
{
}
