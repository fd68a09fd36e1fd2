// Stand-in for the Boo.Lang library, which NuGet does not serve: Launcher.cs names the namespace
// and uses nothing from it.
namespace Boo.Lang
{
}
