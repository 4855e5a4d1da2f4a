// Stand-in for the two Standard Assets image-effect classes, written from their callers: the
// effects' shared material, and the distortion that hands angle, center and radius to it.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Material material { get; } = new Material();
}

public class ImageEffects
{
	public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
	{
		material.SetVector("_Rotation", new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad)));
		material.SetVector("_Center", center);
		material.SetVector("_Radius", radius);
		Graphics.Blit(source, destination, material);
	}
}
