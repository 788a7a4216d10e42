using UnityEngine;

public class assetEnable : MonoBehaviour {
	// The ball in the hand; throwball.Ball releases it.
	public GameObject abc ;
	// The next balls, inactive in the hand, taken in order.
	public GameObject[] NextBalls ;
	// Set when a ball is taken again; orangescript.Release clears it.
	public static bool BallChecker ;
	private int next ;

	/// <summary>
	/// The take-ball button: only after a throw and while a ball remains, the next ball is shown and
	/// held.
	/// </summary>
	public void TakeBall()
	{
		if(throwball.EnableNextBall && next < NextBalls.Length)
		{
			throwball.EnableNextBall = false ;
			abc = NextBalls [next] ;
			abc.SetActive (true) ;
			next ++ ;
			BallChecker = true ;
		}
	}
}
