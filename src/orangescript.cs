using UnityEngine;

public class orangescript : MonoBehaviour {
	public Transform handbone;
	private AudioSource Whoo;
	public Transform Target;
	private AudioSource C1;
	private AudioSource C2;
	// Use this for initialization
	private bool positionMoving ;
	public float speed = 2000f; 
	void Start () {
		GetComponent<Rigidbody> ().useGravity = false;
		C2 = GameObject.FindWithTag ("C11").GetComponent<AudioSource> ();
		C1 = GameObject.FindWithTag ("C12").GetComponent<AudioSource> ();
		Whoo = GameObject.FindWithTag ("Throw1").GetComponent<AudioSource> ();
		positionMoving = false ;
	}
	
	/// <summary>
	/// Detaches the ball and hands it to physics. With no Target it gets one launch velocity along
	/// the hand's forward direction; with a Target, FixedUpdate steers it there.
	/// </summary>
	public void Release()
	{
		transform.parent = null ;
		if(!Whoo.isPlaying)
		{
			Whoo.Play();
		}
		transform.rotation = handbone.rotation;
		GetComponent<Rigidbody>().useGravity = true ;
		GetComponent<Collider>().isTrigger = false ;
		GetComponent<Rigidbody>().isKinematic = false;
		if(Target==null)
		{
			GetComponent<Rigidbody>().velocity = transform.forward * speed;
		}
		else
		{
			Debug.Log("Target is "+Target.gameObject.name);
			positionMoving = true ;
		}
		// Clears BallChecker, which the enemy script reads to choose between reacting and chasing.
		assetEnable.BallChecker = false ;
	}
	void FixedUpdate()
	{
		if(positionMoving)
		{
			// Rewritten every physics step, so the ball flies at a constant speed toward Target's
			// current position and gravity has no lasting effect.
			GetComponent<Rigidbody>().velocity = (Target.position-transform.position).normalized*speed ;
		}
	}
	/// <summary>
	/// Any hit ends the steering toward Target. An Enemy hit counts one kill for OrageFightKiller;
	/// a Player hit removes the ball at once, anything else, an Enemy too, after 0.3 seconds.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		positionMoving = false ;
		if(collision.gameObject.tag == "Enemy")
		{
			OrageFightKiller.count ++ ;
			// The principal disables the ball's collider, so no later hit would remove it.
			Invoke("DisAbleBall",0.3f);
		}
		else
		{
			if(collision.gameObject.tag == "Player")
			{
				if(!C2.isPlaying)
				{
					C2.Play();
				}
				Invoke("DisAbleBall",0);
			}
			else
			{
				if(!C1.isPlaying)
				{
					C1.Play();
				}
				Invoke("DisAbleBall",0.3f);
			}
		}
	}
	void DisAbleBall()
	{
		Destroy(gameObject);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
