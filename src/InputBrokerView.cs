using Ixreria;
using Ixreria.BOD;
using UnityEngine;

/// <summary>
/// Empty component; Start and Update are declared but do nothing each frame.
/// </summary>
public class InputBrokerView : MonoBehaviour {
    // Start is called before the first frame update
    private void Start() { }

    // Update is called once per frame
    private void Update() {
        
    }
}
