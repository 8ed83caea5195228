/*
 * Contract for a geometry sync issue that can report a message.
 */
namespace PrideZa.Validators
{ 
	internal interface IBimGeometrySyncIssue
	{
		string GetMessage();
	}
}
