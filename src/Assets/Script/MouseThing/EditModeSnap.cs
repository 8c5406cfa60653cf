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
		if( Time.timeSinceLevelLoad > 0){return;}
	}
}
