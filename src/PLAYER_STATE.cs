/// <summary>
/// States of the hopping character in PlayerControl.
/// </summary>
public enum PLAYER_STATE
{
    STANDBY,
    PRE_PLAYINGGAME,
    PLAYINGGAME,
    IN_GOAL_AREA,
    GOAL,
    GAME_OVER,
    TIMEOUT,
    FALL,
    BROOM,
    DOKURO_DAMAGE,
    RETURN,
}
