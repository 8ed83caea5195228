// Namespaces that this part's files import (using lines) but from which they use no type that
// the tree holds.

namespace SyneLin.MprlAPI
{
}

namespace PrideZa.BasicApplication.SupportServices
{
}
