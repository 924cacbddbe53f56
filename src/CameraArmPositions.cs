/// <summary>
/// The positions a camera arm can take; Default is the only one.
/// </summary>
public enum CameraArmPositions
{
	Default
}
