/// <summary>
/// States of a play in GameMain.
/// </summary>
public enum GAME_STATE {
  PLAYINGSTANDBY,
  PRE_PLAY,
  PLAYINGGAME,
  GAMEOVER,
  GOAL,
}
