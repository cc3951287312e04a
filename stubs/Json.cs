// Stand-in for the Boomlagoon JSON library: GiftUse and Loading only import its namespace, and a
// namespace reaches another assembly only through a type in it.
namespace Boomlagoon.JSON
{
	internal static class Namespace { }
}
