// Stand-in for the Unity engine's (UnityEngine, UnityEngine.UI) components that the game's scripts use,
// with only the members that they call: no animation, physics, rendering or sound is run.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public void SetBool (string name, bool value)
		{
		}
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true, isKinematic;
		public Vector3 velocity;

		/// <summary>A force on a body of mass 1 for one frame.</summary>
		public void AddForce (Vector3 force)
		{
			velocity = velocity + force * Time.deltaTime;
		}
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Mesh : Object
	{
		readonly List<int[]> triangles = new List<int[]> ();
		public Vector3[] normals = new Vector3[0];

		public int subMeshCount {
			get { return triangles.Count; }
			set {
				while (triangles.Count < value)
					triangles.Add (new int[0]);
			}
		}

		public int[] GetTriangles (int submesh)
		{
			return (int[])triangles [submesh].Clone ();
		}

		public void SetTriangles (int[] triangles, int submesh)
		{
			this.triangles [submesh] = (int[])triangles.Clone ();
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	/// <summary>A contact, sent by the host with SendMessage ("OnCollisionEnter", collision).</summary>
	public class Collision
	{
		public GameObject gameObject { get; private set; }

		public Collision (GameObject other)
		{
			gameObject = other;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage (AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName)
		{
		}
	}

	[AttributeUsage (AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public RequireComponent (Type requiredComponent)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite overrideSprite;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}
