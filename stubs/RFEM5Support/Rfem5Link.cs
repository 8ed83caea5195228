// Plain stand-in for RFEM5Support's Rfem5Link: the link to a running RFEM 5 program. The parts
// only hand it on to the connection screens; no member of it is called.
namespace RFEM5Support
{
	public class Rfem5Link
	{
	}
}
