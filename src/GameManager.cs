/// <summary>
/// AttributeData names this type with "using static"; none of its members is used.
/// </summary>
public static class GameManager
{
}
