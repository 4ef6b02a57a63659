/// <summary>
/// Water movement modes numbered explicitly from zero to three.
/// </summary>
public enum WaterMovementType {
	directional = 0,
	island = 1,
	flowmap = 2,
	still = 3
}
