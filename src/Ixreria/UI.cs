// Named by BaseDefaultVehicleControlState.cs's using lines; it holds no type yet.
namespace Ixreria.UI
{
}
