/*
 * Names four diagnostic levels, one through four; zero, the default, has no member.
 */
namespace Licensing
{
    internal enum DiagnosticLevel : uint
    {
        LevelOne = 1u,
        LevelTwo = 2u,
        LevelThree = 3u,
        LevelFour = 4u,
    }
}
