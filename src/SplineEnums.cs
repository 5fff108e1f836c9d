/// <summary>
/// Three spline option enums, each numbered from zero, so the first member of each is its default.
/// </summary>
public enum eEndPointsMode
{
	AUTO = 0,
	AUTOCLOSED = 1,
	EXPLICIT = 2
}

public enum eOrientationMode
{
	NODE = 0,
	TANGENT = 1
}

public enum eWrapMode
{
	ONCE = 0,
	LOOP = 1
}
