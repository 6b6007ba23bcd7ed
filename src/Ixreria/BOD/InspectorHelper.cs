/*
 * Static helpers that return string ID arrays: a fixed list for enemies, and the G2U_ID of each
 * loaded BuildingConfig for obstacles.
 */
using System.Linq;

namespace Ixreria.BOD
{
    public class InspectorHelper
    {
        const string enemySheet = "Enemies";

        public static string[] GetEnemyIDs(bool isAerial)
        {
            return new string[]
            {
                "asdasd",
                "defefedef",
                "qw11212"
            };
        }

        public static string[] GetObstacleIDs()
        {
            return ConfigurationLoader
                .LoadText<BuildingConfig>()
                .Select(x => x.G2U_ID)
                .ToArray();
        }
    }
}
