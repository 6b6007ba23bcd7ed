// Stand-in for ProCamera2D (Com.LuisPedroFonseca.ProCamera2D): the extensions src/ uses; shakes are logged, the camera is not moved by them.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DShake : MonoBehaviour
    {
        public void ShakeUsingPreset(string presetName) => Debug.Log("ProCamera2DShake: shake " + presetName);
    }

    /// <summary>Leads the camera in the direction of movement; only switched on and off here.</summary>
    public class ProCamera2DForwardFocus : MonoBehaviour { }

    /// <summary>Pulls the camera while a target is inside its trigger; only switched on and off here.</summary>
    public class ProCamera2DTriggerInfluence : MonoBehaviour
    {
        public void Toggle(bool value) => enabled = value;
    }
}
