using UnityEngine;

public class LevelCollision : MonoBehaviour {
	/// <summary>
	/// True while an object tagged Player is inside this zone; coneCollisionDetection only catches the
	/// player then.
	/// </summary>
	public static bool Collider ;
	// Use this for initialization
	void Start () {
		Collider = false ;
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag=="Player")
		{
			Collider = true ;
		}
	}
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag=="Player")
		{
			Collider = false ;
		}
	}
}
