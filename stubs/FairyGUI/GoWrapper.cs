// Stands in for FairyGUI's runtime: GoWrapper, the display object that holds an engine object (here a
// skeleton) inside the UI. Nothing is rendered; it keeps the setting the game makes on it.
namespace FairyGUI
{
    public class GoWrapper
    {
        public bool supportStencil;
    }
}
