/// <summary>
/// Enumerates four control methods: computer, tilt, touch and slide.
/// </summary>
public enum ControlsMethods {computer, tilt, touch, slide}
