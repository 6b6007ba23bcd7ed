/// <summary>
/// The kinds of obstacles: critters, aerial enemies and walls. DEFAULT is what an unset field holds.
/// </summary>
public enum ObstacleTypes
{
    DEFAULT,
    NORMAL,
    SOLDIER,
    GOLDMINER,
    EAGLE,
    BOMBCARRIER,
    BOMB,
    WALL_LEVEL_1,
    WALL_LEVEL_2,
    WALL_LEVEL_3,
    BIGWALL
}
