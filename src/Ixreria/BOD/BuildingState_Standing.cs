/*
 * Keeps the building's collider on until it reports a player hit, then switches to the collapsed
 * state with that hit's movement.
 */
using UniRx;

namespace Ixreria.BOD
{
    /// <summary>
    /// Waits for the hero's hit.
    /// </summary>
    public class BuildingState_Standing : BaseBuildingState
    {
        CompositeDisposable disposable = new CompositeDisposable();

        public BuildingState_Standing(BuildingFSM fsm) : base(fsm) { }

        public override void OnEnter()
        {
            fsm.building.buildingCollider.enabled = true;
            fsm.building.OnDamageByPlayer()
                .Subscribe(movement => fsm.ChangeState(new BuildingState_Collapsed(fsm, movement)))
                .AddTo(disposable);
        }

        public override void OnExit()
        {
            // Disposing the subscription on exit stops a later hit from starting a second
            // collapse.
            disposable.Clear();
        }
    }
}
