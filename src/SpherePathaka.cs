using UnityEngine;
using iTween = DG.Tweening.DOTween;
public class SpherePathaka : MonoBehaviour {
	public Transform parent ;
	// Use this for initialization
	void Start () {
		Invoke ("EnableFoce",0.5f);
		Invoke ("DisableObject",5f);
	}
	/// <summary>
	/// Half a second in, this reparents the body, makes it dynamic and pushes it once; Start
	/// destroys it at five seconds.
	/// </summary>
	void EnableFoce()
	{
		transform.parent = parent ;
		transform.forward=Vector3.zero;
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Rigidbody>().AddForce (-transform.forward*1500);
	}
	void DisableObject()
	{
		Destroy (gameObject);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
