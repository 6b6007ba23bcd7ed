/*
 * Inspector property attribute holding a VFX database name, which defaults to "VFX Database".
 */
using UnityEngine;

namespace Ixreria.BOD
{
    public class VfxIDAttribute : PropertyAttribute
    {
        public string vfxDatabaseName = "VFX Database";
    }
}
