/*
 * Image effect that distorts each rendered frame via the shared distortion routine, with the same
 * defaults as the twirl except a wider 0.4 radius.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Displacement/Vortex")]
public class VortexEffect : ImageEffectBase {
	public Vector2 radius = new Vector2(0.4f, 0.4f);
	public float angle = 50;
	public Vector2 center = new Vector2(0.5f, 0.5f);

	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
	}
}
