// Stands in for the Unity engine side of the game's particle effects: ParticleSystem, and
// ParticleSystem_Init, which puts the particle system of a named effect into a FairyGUI graph.
// Nothing is drawn here: a particle system is a blank component on an object of the effect's name,
// placed under the graph's engine object so that it goes when the graph is disposed.
using FairyGUI;
using UnityEngine;

namespace UnityEngine {
	public sealed class ParticleSystem : Component {
	}
}

public static class ParticleSystem_Init {
	/// <summary>The named effect's particle system, shown in the graph.</summary>
	public static ParticleSystem getParticleSystem(string particleName, GGraph graph) {
		GameObject go = new GameObject(particleName);
		GameObject holder = graph.displayObject.gameObject;
		if (holder != null) {
			go.transform.SetParent(holder.transform);
		}
		return go.AddComponent<ParticleSystem>();
	}

	/// <summary>The graph showing the named effect: the one given, or a new one.</summary>
	public static GGraph getParticleSystemGGraph(string particleName, GGraph graph) {
		GGraph target = graph ?? new GGraph();
		getParticleSystem(particleName, target);
		return target;
	}
}
