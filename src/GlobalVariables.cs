/// <summary>
/// Empty class; its only content is what Singleton&lt;GlobalVariables&gt; provides.
/// </summary>
public class GlobalVariables : Singleton<GlobalVariables>
{
}
