// The results storage namespace that the result services and readers (064, 110, 118, 125, 132)
// import. Declaring it lets the files that use no type from it compile as they are written.
namespace CI.ResultsStorage
{
}
