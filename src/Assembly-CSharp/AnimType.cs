/// <summary>
/// Two enum values telling an incoming animation apart from an outgoing one.
/// </summary>
public enum AnimType{inAnim,outAnim}
