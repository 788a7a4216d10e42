using UnityEngine;

public class runtimeanimator : MonoBehaviour {
	public Animator A1;
	// Use this for initialization

	void Start () {
	
	}
	public void ChangeAnimator()
	{
	}
	// Update is called once per frame
	void Update () {
	
	}
}
