/// <summary>
/// The kind of a terrain chunk in a spawn table; no kind is named yet.
/// </summary>
public enum TerrainType
{
}
