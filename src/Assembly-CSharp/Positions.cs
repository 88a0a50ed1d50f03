/// <summary>
/// Nine anchors, each pairing left, right or center with top, bottom or center.
/// </summary>
public enum Positions {leftTop, rightTop, centerTop, leftBottom, rightBottom, centerBottom, centerCenter, leftCenter, rightCenter}
