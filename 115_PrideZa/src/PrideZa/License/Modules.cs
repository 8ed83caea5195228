/*
 * Holds on/off flags for product modules and license kinds. The constructor turns every flag on,
 * so a new instance enables everything.
 */
namespace PrideZa.License
{
	using System.IdentityModel.Tokens.Jwt;
	using System.Security.Claims;

public class Modules
{
	public bool CEx { get; set; }

	public bool CEn { get; set; }

	public bool PEx { get; set; }

	public bool PEn { get; set; }

	public bool SEx { get; set; }

	public bool SEn { get; set; }

	public bool Deve { get; set; }

	public bool Edu { get; set; }

	public bool Trial { get; set; }

	public Modules()
	{
		CEx = true;
		CEn = true;
		PEx = true;
		PEn = true;
		SEx = true;
		SEn = true;
		Deve = true;
		Edu = true;
		Trial = true;
	}
}
}
