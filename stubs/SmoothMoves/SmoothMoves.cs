// Stand-in for the SmoothMoves namespace: nothing in it is used; this placeholder only lets `using SmoothMoves;` compile.
namespace SmoothMoves
{
	internal static class Placeholder
	{
	}
}
