using UnityEngine;

/// <summary>
/// Fixes a per-layer culling distance on the main camera when the scene starts.
/// </summary>
public class CameraRenderingScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// One entry per layer (32). A zero keeps the camera's far plane for that layer.
		var distances = new float[32];
		distances[9] = 70; // Layervalue
		Camera.main.layerCullDistances = distances;
	}
}
