/*
 * At start, turns the object's mesh inside out and gives the flipped mesh to its `MeshCollider`.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class ReverseNormals : MonoBehaviour
{
	private void Start ()
	{
		MeshFilter meshFilter = base.GetComponent<MeshFilter> ();
		if (meshFilter != null) {
			// Reading `MeshFilter.mesh` gives this object its own mesh copy, so other objects
			// sharing the original are not flipped.
			Mesh mesh = meshFilter.mesh;
			Vector3[] normals = mesh.normals;
			for (int i = 0; i < normals.Length; i++) {
				normals [i] = -normals [i];
			}
			mesh.normals = normals;
			for (int j = 0; j < mesh.subMeshCount; j++) {
				int[] triangles = mesh.GetTriangles (j);
				// Swapping the first two indices of each triangle reverses its winding, so faces
				// point the same way as the negated normals.
				for (int k = 0; k < triangles.Length; k += 3) {
					int first = triangles [k];
					triangles [k] = triangles [k + 1];
					triangles [k + 1] = first;
				}
				mesh.SetTriangles (triangles, j);
			}
		}
		// Needs a `MeshCollider` on the object; without one, `GetComponent` returns null and this
		// line throws.
		base.GetComponent<MeshCollider> ().sharedMesh = meshFilter.mesh;
	}
}
