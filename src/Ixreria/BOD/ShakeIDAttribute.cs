/*
 * Inspector property attribute holding a shake object name, which defaults to the gameplay camera.
 */
using UnityEngine;

namespace Ixreria.BOD
{
    public class ShakeIDAttribute : PropertyAttribute
    {
        public string shakeObjectName = "Gameplay Camera";
    }
}
