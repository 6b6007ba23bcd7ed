/*
 * Debug helper that checks each frame and logs attribute1's value when A is pressed and
 * attribute2's value when S is pressed.
 */
using UnityEngine;

namespace Ixreria.BOD
{
    public class TestClassWithAttributes : MonoBehaviour
    {
        public Attribute attribute1;
        public Attribute attribute2;

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.A))
            {
                Debug.Log(attribute1.value);
            }

            if (Input.GetKeyDown(KeyCode.S))
            {
                Debug.Log(attribute2.value);
            }
        }
    }
}
