/// <summary>
/// Three button states: active, inactive, and over (pointer hovering).
/// </summary>
public enum ButtonStates {active, inactive, over}
