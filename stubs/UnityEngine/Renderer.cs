// Stands in for the Unity engine: MeshRenderer, which FairyGUI's graphics draw through. Nothing is drawn
// here; the renderer keeps the sorting layer it is given.
namespace UnityEngine {
	public class Renderer : Component {
		public string sortingLayerName { get; set; } = "Default";
	}

	public class MeshRenderer : Renderer {
	}
}
