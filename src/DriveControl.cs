/// <summary>
/// How the player steers: on-screen arrows, the steering wheel widget or tilting the device.
/// </summary>
public enum DriveControl
{
	ARROWS,
	STEERING_WHEEL,
	ACCELEROMETER
}
