// Named by the installers' using lines; it holds no type yet.
namespace Ixreria.MenuSystem.Common
{
}
