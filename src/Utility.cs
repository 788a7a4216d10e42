using UnityEngine;

public class Utility {
	/// <summary>
	/// The point touched on the screen.
	/// </summary>
	public static Vector3 touchPosition () {
		return Input.mousePosition;
	}
}
