using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour {

	// The target we are following
	public Transform target;
	// The distance in the x-z plane to the target
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	// Place the script in the Camera-Control group in the component menu
	// then follow the target.
	void LateUpdate () {
		
		// Early out if we don't have a target
		if (!target) {
			// With no target, it adopts the Player-tagged object once one is active, and skips
			// positioning for this frame.
			GameObject player = GameObject.FindWithTag("Player");
			if (player)
				target = player.transform;
			return;	
				}
		float wantedRotationAngle = target.eulerAngles.y;
		
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		// Apply some damping to the rotation and height
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		//Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Only yaw and height are damped; the x-z position follows the target immediately at
		// distance behind it.
		transform.position -= currentRotation * Vector3.forward * distance;
		//Set the height of the camera
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
		
		// Always look at the target
		transform.LookAt (target);

	}
}
