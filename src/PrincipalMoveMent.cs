/*
 * Drives an enemy that patrols between PositionA and PositionB, tallies ball hits in the static
 * count shared by every instance, and ends the level when that tally reaches NoOfHits. Each Update
 * chooses one mode: patrol while unhit and unlocked; after a hit with assetEnable.BallChecker
 * false, face the selected car with the arrow shown until DisAbleHit clears hit four seconds
 * later; after a hit with BallChecker true, cancel pending invokes and start the splineMove chase.
 * LevelLocked, set by chase, stops every branch of Update for good.
 */
using UnityEngine;
using SWS;


public class PrincipalMoveMent : MonoBehaviour {
	public float rot ;
	public float movement ;
	public float step ;
	public float turnSpeed ;
	public float SartingPoint ;
	Vector3 obstaclePosition ;
	public float travelDuration;
	public bool flyingObstacle ;
	public float movingSpeed ;
	public bool swampcheck ;
	public GameObject QuestionMark ;
	public Quaternion to ;
	private bool onPosA = true;
	private bool onPosB = false;
	public float interval = 0.5f;
	public float speed=1.2f;
	public Transform PositionA;
	public Transform PositionB;

	private Vector3 posA;         
	private Vector3 posB;      

	public float waitDuration=2f;
	public float currentTime;
	public float totalTime = 1f;
	public bool LevelLocked;

	private float xStart;
	private float xEnd;


	private bool oncehit;
	public float EndingPoint ;
	public GameObject ArrowAppear ;
	public GamePlay gameplay ;
	public bool hit;
	public float NoOfHits = 4;
	private bool LevelComplete ;

	public static int count = 0 ;
	// Use this for initialization
	void Start () {
		hit = false; 
		LevelComplete = true;
		LevelLocked = false;
		oncehit = false;
		posA = PositionA.position;
		posB = PositionB.position;
		QuestionMark.SetActive (false);
		count = 0 ;
		GetComponent<Animator>().SetBool("walk",true);
	}
	// moving function
	void SwitchPositions()
	{
		//enemy moving A to B Here 
		// handling loop logic over here
		if(onPosA)
		{
			// Lerp clamps the fraction at 1, so once currentTime reaches totalTime (one second by
			// default) the position equals posB and the arrival check passes.
			transform.position = Vector3.Lerp(posA,posB,currentTime/totalTime);
			GetComponent<Animator>().SetBool("walk",true);
			currentTime+=Time.deltaTime;
			transform.LookAt(posB);
			if(transform.position == posB)
				
			{
				// Both flags are now false, so patrol idles for the two seconds until DisAbleB
				// starts the return leg.
				onPosA = false;

				currentTime=0;
				GetComponent<Animator>().SetBool("walk",false);
				transform.rotation = Quaternion.Euler (new Vector3 (transform.eulerAngles.x,transform.eulerAngles.y-90,transform.eulerAngles.z));
				Invoke("DisAbleB",2f);
			}
		}
		//Transform moving B To A here
		//also handling loop logic over here
		if(onPosB)
		{
			transform.position = Vector3.Lerp(posB,posA,currentTime/totalTime);
			currentTime+=Time.deltaTime;
			GetComponent<Animator>().SetBool("walk",true);
			transform.LookAt (posA);
			if(transform.position == posA)
			{
				onPosB = false;
				currentTime=0;
				transform.rotation = Quaternion.Euler (new Vector3 (transform.eulerAngles.x,transform.eulerAngles.y-90,transform.eulerAngles.z));

				GetComponent<Animator>().SetBool("walk",false);
				Invoke("DisAbleA",2f);
			}
		}
	}
	/// <summary>
	/// Ends the pause at A, resuming the A-to-B leg and undoing the 90-degree turn made on arrival.
	/// </summary>
	public void DisAbleA()
	{
		onPosA = true;
		onPosB = false;
		transform.rotation = Quaternion.Euler (new Vector3 (transform.eulerAngles.x,transform.eulerAngles.y+90,transform.eulerAngles.z));

		GetComponent<Animator>().SetBool("walk",true);
	}
	public void DisAbleB()
	{
		onPosA = false;
		onPosB = true;
		transform.rotation = Quaternion.Euler (new Vector3 (transform.eulerAngles.x,transform.eulerAngles.y+90,transform.eulerAngles.z));

		GetComponent<Animator>().SetBool("walk",true);
	}
	//Rotation function
	public void Rotate()
	{
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(new Vector3(0,rot,0)), Time.deltaTime * turnSpeed);
	}
	// collision detection with ball
	void OnCollisionEnter(Collision collision )
	{
		if(collision.gameObject.tag=="ball")
		{
			count ++ ;
			// oncehit marks AfterHit as still due; turning off the ball's collider keeps this ball
			// from counting again.
			oncehit = true;
			collision.gameObject.GetComponent<Collider>().enabled = false ;
			hit = true;
		}
	}
	// moving towards the player
	public void Target()
	{
		transform.position = Vector3.MoveTowards(transform.position,gameplay.SelectedCar.transform.position, step * Time.deltaTime);
	}
	// Arrow appear function
	public void Arrow()
	{
		ArrowAppear.SetActive (true);
	}
	// Arrow dappear function
	public void DisAbleArrow()
	{
		ArrowAppear.SetActive (false);
	}
	public void MoveBetweenPoints()
	{
	}
	// Enemy moving after being hit
	public void AfterHit()
	{
		Arrow ();
		transform.LookAt (gameplay.SelectedCar.transform);
		GetComponent<Animator>().SetBool("walk",false);
		Invoke ("DisAbleHit",4f);
	}
	public void chase()
	{
		Debug.Log ("Chase is called");
		this.GetComponent<splineMove> ().enabled = true;
		LevelLocked = true;
		hit = false;
		GetComponent<Animator>().SetBool("walk",true);
	}
	//Again enemy try to move on its own position after few seconds
	public void DisAbleHit()
	{
		DisAbleArrow ();
		hit = false;
	}
	// Update is called once per frame
	void Update () {
		Debug.Log ("Asset Bundle idntifier: " + assetEnable.BallChecker);
		if (count < NoOfHits) {
						if (!hit && !LevelLocked) {
								
								SwitchPositions ();
						} else {
								// oncehit makes AfterHit run once per hit even though hit stays
								// true until DisAbleHit.
								if (oncehit && hit && !assetEnable.BallChecker && !LevelLocked) {
										oncehit = false;
										AfterHit ();
								} else {
										if (hit && assetEnable.BallChecker && !LevelLocked) {
												// Cancels pending pause and hit timers so none of
												// them flips the patrol flags or hit during the
												// chase.
												CancelInvoke ();
												chase ();
										}
								}
						}
		}
		else {
			// LevelComplete latches to false so GamePlay.LevelComplete runs once, not every frame
			// after the final hit.
			if(count==NoOfHits && !LevelLocked && LevelComplete)
			 { 
				LevelComplete = false;
				gameplay.LevelComplete();
			}
		}

	}
}
