// Stand-in for the SpriteSheetAnimationGraph sprite-sheet animation package: the game's guide step
// imports SpriteSheetAnimationGraph and uses nothing from it, so only the namespace is declared (with an
// internal marker, as a namespace exists for another assembly only if it holds a type).
namespace SpriteSheetAnimationGraph
{
    internal static class SpriteSheetAnimationGraphMarker { }
}
