// Namespace of the connection data contracts that the parts import (using lines) but from which
// no type is written. Declaring it lets a file that uses no type from it compile as it is written.
namespace ConModeler.GeneralDataContract.ConnectionDataContract
{
}
