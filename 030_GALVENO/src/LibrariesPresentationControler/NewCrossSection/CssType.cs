/*
 * Enumerates cross-section kinds; each entry ending in Css heads the shape entries listed after
 * it, if any.
 */
namespace GALVENO.LibrariesPresentationControler.NewCrossSection;

/// <summary>
/// Values count from zero in listed order.
/// </summary>
public enum CssType
{
	RolledCss,
	MassiveCss,
	MassiveRectangle,
	MassiveCircle,
	MassiveT,
	MassiveTrev,
	MassiveI,
	MassiveL,
	MassiveLrev,
	MassiveGeneral,
	BoxCss,
	BoxFl,
	BoxWeb,
	Box2I,
	Box2U,
	Box2U2PI,
	Box2L,
	Box4L,
	WeldedCss,
	WeldedI,
	WeldedIAsym,
	WeldedT,
	PairCss,
	Pair2Uc,
	Pair2Uo,
	Pair2Lt,
	Pair2Lu,
	Pair2I,
	GeneralCss,
	General
}
