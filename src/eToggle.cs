/// <summary>
/// Defines an on/off switch where DISABLED is zero, so a field left at its default reads as
/// DISABLED.
/// </summary>
public enum eToggle
{
	DISABLED,
	ENABLED
}
