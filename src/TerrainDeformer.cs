using UnityEngine;

/// <summary>
/// Dents the heightmap of this object's Terrain where a shell lands.
/// </summary>
public class TerrainDeformer : MonoBehaviour 
{
	public float depth = 0.05f;

	public void DestroyTerrain(Vector3 pos, float radius)
	{
		TerrainData data = GetComponent<Terrain>().terrainData;
		int res = data.heightmapResolution;
		float[,] heights = data.GetHeights(0, 0, res, res);
		for (int y = 0; y < res; y++)
			for (int x = 0; x < res; x++)
			{
				// Heightmap point in world space; deepest at the centre, nothing at the radius.
				Vector3 point = transform.position + new Vector3(x * data.size.x / (res - 1), 0, y * data.size.z / (res - 1));
				float distance = Vector3.Distance(new Vector3(pos.x, 0, pos.z), new Vector3(point.x, 0, point.z));
				if (distance < radius)
					heights[y, x] -= depth * (1 - distance / radius);
			}
		data.SetHeights(0, 0, heights);
	}
}
