// The namespace Ixreria.UI, which BaseDefaultVehicleControlState.cs names; nothing in it is used.
namespace Ixreria.UI { }
