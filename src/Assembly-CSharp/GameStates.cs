/// <summary>
/// Seven game states; the listeners below react to startgame, pause and endgame.
/// </summary>
public enum GameStates {standard, dash, slomo, endgame, startgame, pause, menu}
