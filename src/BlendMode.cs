/// <summary>
/// Lists six blend modes, each pinned to an explicit integer value from 0 to 5.
/// </summary>
public enum BlendMode
{
	Copy = 0,
	Multiply = 1,
	MultiplyDouble = 2,
	Add = 3,
	AddSmoooth = 4,
	Blend = 5,
}
