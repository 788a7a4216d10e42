/*
 * Checks the timed cutscene props, the follow camera and ReverseNormals by running Engine for set
 * spans and comparing transforms, rigidbodies and meshes.
 */
using UnityEngine;
using Xunit;

public class PropTests : SceneTest
{
	[Fact]
	public void CutscenePropsActAtTheirTimes ()
	{
		busforward bus = Make ("Bus").AddComponent<busforward> ();
		tirerotation tire = Make ("Tire").AddComponent<tirerotation> ();
		ObjectFinish finish = Make ("Prop").AddComponent<ObjectFinish> ();
		GameObject sphere = Make ("Sphere");
		Rigidbody body = sphere.AddComponent<Rigidbody> ();
		body.isKinematic = true;
		SpherePathaka pathaka = sphere.AddComponent<SpherePathaka> ();
		pathaka.parent = Make ("Ground").transform;
		Engine.Frame ();

		// The sphere stays kinematic and unparented until just past 0.5 s. It then joins Ground
		// and moves at -1500 times deltaTime along z, and is destroyed between 4.98 and 5.02 s.
		Engine.Run (0.48f);
		Assert.True (body.isKinematic && sphere.transform.parent == null);
		Engine.Run (0.04f);
		Assert.Same (pathaka.parent, sphere.transform.parent);
		Assert.False (body.isKinematic);
		Assert.True (body.velocity == new Vector3 (0, 0, -1500 * Time.deltaTime));

		Engine.Run (4.46f);
		Assert.True (sphere);
		Engine.Run (0.04f);
		Assert.False (sphere);

		// The bus, the tire and the prop stay still until about 6.4 s. After that the prop hides
		// but is not destroyed, and each frame moves the bus 0.05 back along z and turns the tire
		// -2 degrees about x.
		Engine.Run (1.36f);
		Assert.True (bus.transform.position == Vector3.zero && tire.transform.eulerAngles == Vector3.zero);
		Assert.True (finish.gameObject.activeSelf);
		Engine.Run (0.04f);
		Assert.True (finish && !finish.gameObject.activeSelf);
		float z = bus.transform.position.z, x = tire.transform.eulerAngles.x;
		Engine.Frame ();
		Assert.Equal (z - 0.05f, bus.transform.position.z, 4);
		Assert.Equal (x - 2, tire.transform.eulerAngles.x, 3);
	}

	[Fact]
	public void CameraAdoptsThePlayerAndSettlesBehindAndAboveIt ()
	{
		// The camera finds the player by tag on its first frame without moving. After five seconds
		// it sits 10 behind the player's facing and 5 above, at (-10, 6, 10), looking down about
		// 26.56 degrees.
		GameObject player = Make ("Player", "Player");
		player.transform.position = new Vector3 (0, 1, 10);
		player.transform.rotation = Quaternion.Euler (0, 90, 0);
		SmoothFollow follow = Make ("Camera").AddComponent<SmoothFollow> ();
		Engine.Frame ();
		Assert.Same (player.transform, follow.target);
		Assert.True (follow.transform.position == Vector3.zero);
		Engine.Run (5f);
		Vector3 camera = follow.transform.position;
		Assert.Equal (-10f, camera.x, 2);
		Assert.Equal (6f, camera.y, 2);
		Assert.Equal (10f, camera.z, 2);
		Assert.Equal (90f, follow.transform.eulerAngles.y, 2);
		Assert.Equal (26.56f, follow.transform.eulerAngles.x, 1);
	}

	[Fact]
	public void ReverseNormalsTurnsTheMeshInsideOutForItsCollider ()
	{
		GameObject wall = Make ("Wall");
		// Four forward normals and two triangles. After Start every normal is flipped, the first
		// two indices of each triangle swap (0,1,2 becomes 1,0,2), and the collider holds the same
		// mesh.
		Mesh mesh = new Mesh { normals = new[] { Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward } };
		mesh.subMeshCount = 1;
		mesh.SetTriangles (new[] { 0, 1, 2, 2, 1, 3 }, 0);
		wall.AddComponent<MeshFilter> ().mesh = mesh;
		MeshCollider collider = wall.AddComponent<MeshCollider> ();
		wall.AddComponent<ReverseNormals> ();
		Engine.Frame ();
		Assert.All (mesh.normals, n => Assert.True (n == -Vector3.forward));
		Assert.Equal (new[] { 1, 0, 2, 1, 2, 3 }, mesh.GetTriangles (0));
		Assert.Same (mesh, collider.sharedMesh);
	}
}
