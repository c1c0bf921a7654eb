/// <summary>
/// Lists easing shapes; None is zero, the default value.
/// </summary>
public enum EaseType
{
	None,
	In,
	Out,
	InOut,
	OutInQuad,
	OutInCubic,
	OutInQuart,
	OutInQuint,
	OutInHex,
	OutInHept,
	OutInOcto,
	Peak,
};
