/// <summary>
/// Kinds of the next hop in PlayerControl.
/// </summary>
public enum JUMP_TYPE
{
    JUMP_TYPE_NORMAL,
    JUMP_TYPE_FORCED,
    JUMP_TYPE_SPECIAL_PANEL,
    JUMP_TYPE_BROOM_PANEL,
    JUMP_TYPE_FORCEDLY_FALL,
}
