/// <summary>
/// Saved state of the music or of the sound effects; turnOn is first, so a missing key reads as on.
/// </summary>
public enum AudioState {
	turnOn,
	turnOff
}
