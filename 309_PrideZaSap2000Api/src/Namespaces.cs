// Namespace of the SAP2000 API helpers that the SAP2000 checkbot link imports (a using line) but
// from which it uses no type. Declaring it lets that file compile as it is written.
namespace PrideZa.Sap2000Api
{
}
