// The config loaders name this namespace; the config types themselves are in Ixreria.BOD.
namespace Ixreria.BOD.Data.Configuration
{
}
