/*
 * Makes a mesh ripple by rebuilding every vertex each frame from a cached copy. Each vertex's y is
 * raised by scale times a sine of time plus the sum of its coordinates.
 */
using UnityEngine;

[System.Serializable]
public class gooAnimator : MonoBehaviour {
	public float scale = 0.15f;
	public float speed = 1.0f;
	private Vector3[] baseHeight;
 
	 public void Update () {
	 	Mesh mesh = GetComponent<MeshFilter>().mesh;
	 	// Offsets don't build up, because every frame starts again from this unchanged cache.
	 	if (baseHeight == null) baseHeight = mesh.vertices;
	 	Vector3[] vertices = new Vector3[baseHeight.Length];
	 	for (int i = 0; i < vertices.Length; i++){
	 		Vector3 vertex = baseHeight[i];
	 		vertex.y += Mathf.Sin(Time.time * speed + 	baseHeight[i].x + 	baseHeight[i].y + 	baseHeight[i].z) * scale;
	 		vertices[i] = vertex;
	 	}
	 	mesh.vertices = vertices;
	 	mesh.RecalculateNormals();
	}
}
