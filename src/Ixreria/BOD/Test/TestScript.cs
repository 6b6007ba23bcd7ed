/*
 * Test helper that, when launchButton is assigned, sets the movement's x velocity to mockLaunchSpd
 * on each click and keeps its y velocity.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace Ixreria.BOD.Test
{
    public class TestScript : MonoBehaviour
    {
        public float mockLaunchSpd;
        public Button launchButton;
        public Movement movement;
        public VehicleController vhcController;
        public DefaultVehicleControl defaultVehicleControl;
        public Blackboard blackboard;

        void Awake()
        {
            if (launchButton)
            {
                // Subscribed only in Awake but ended on disable, so after a disable and re-enable
                // the button no longer changes the velocity.
                launchButton.OnClickAsObservable()
                    .TakeUntilDisable(this)
                    .Subscribe(_ => ChangeVelocityX());
            }
        }

        void ChangeVelocityX()
        {
            var curVelocity = movement.Velocity;
            movement.Velocity = new Vector2(mockLaunchSpd, curVelocity.y);
        }
    }
}
