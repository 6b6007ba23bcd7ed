namespace Ixreria.BOD
{
    /// <summary>
    /// Tosses the debris with the hero's speed and slows the hero by the building's slow, less the
    /// hero's slow resistance.
    /// </summary>
    public class BuildingState_Collapsed : BaseBuildingState
    {
        Movement playerMovement;

        public BuildingState_Collapsed(BuildingFSM fsm, Movement playerMovement) : base(fsm)
        {
            this.playerMovement = playerMovement;
        }

        public override void OnEnter()
        {
            var building = fsm.building;
            building.buildingCollider.enabled = false;
            for (int i = 0; i < building.debris.Length; i++)
            {
                building.debris[i].Activate(playerMovement.Velocity);
            }

            var control = building.player.vehicleController.defaultVehicleControl;
            control.SetSpeedX(control.CalculateSlowSpeedByEnemy(building.slow));
        }

        public override void OnExit() { }
    }
}
