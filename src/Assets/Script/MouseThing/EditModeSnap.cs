/*
 * Rounds the object's x and y to an offset grid and pins z to depth, running in the editor and
 * only before play time has advanced.
 */
using UnityEngine;
[ExecuteInEditMode()]
public class EditModeSnap : MonoBehaviour
{
	public float snapOffsetX;
	public float snapOffsetY;
	public float depth;
	public float snapValueX = 1;
	public float snapValueY = 1;

	public float SnapValueScale = 1;

	// Update is called once per frame
	void Update ()
	{
		// Once the level has run for any time, the position is left alone during play.
		if( Time.timeSinceLevelLoad > 0){return;}
		float gridX = snapValueX * SnapValueScale;
		float gridY = snapValueY * SnapValueScale;
		Vector3 position = transform.position;
		// Example: grid 1 and offset 0.5 turn x 2.3 into round(1.8) = 2, then 2 + 0.5 = 2.5.
		transform.position = new Vector3(Mathf.Round((position.x - snapOffsetX) / gridX) * gridX + snapOffsetX,
		                                 Mathf.Round((position.y - snapOffsetY) / gridY) * gridY + snapOffsetY,
		                                 depth);
	}
}
