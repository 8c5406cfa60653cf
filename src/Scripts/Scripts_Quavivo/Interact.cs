/*
 * Records an interaction when the hero is inside this trigger, within 2 units, and presses Space
 * or Fire1. Meanwhile it shows a tooltip above the object that fades out after the hero leaves.
 */
using UnityEngine;

public class Interact : MonoBehaviour {
	private bool interacted = false;
	
	/// <summary>
	/// Counts Hero-tagged colliders inside the trigger, so presence lasts until every one of them
	/// has left.
	/// </summary>
	private int heros = 0;

	[SerializeField]
	public string defaultTooltipText;

	public string tooltipText { get; set; }

	[SerializeField]
	private int textSize = 32;
	[SerializeField]
	private float tooltipFadeSpeed = 2.0f;
	[SerializeField]
	private Vector3 tooltipOffset = new Vector3(0.0f, 0.5f, -2.0f);
	
	private float tooltipAlpha = 0f;

	void Awake() {
		tooltipText = defaultTooltipText;
	}

/// <summary>
/// Reports a pending interaction once and clears it, so each press is taken by one caller.
/// </summary>
public bool Interacted(){
		if(interacted){
			interacted = false;
			return true;
		}
		return false;
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Hero"){
			heros++;
		}
	}
	
	void OnTriggerExit(Collider other) {
		if (other.tag == "Hero"){
			heros--;
		}
	}
	
	void Update (){
		float tooltipTarget = 0;

		if(heros > 0) {
			// Inside the trigger but more than 2 units away, returns before the fade step, so the
			// alpha holds its value for that frame.
			if((FindObjectOfType<Hero>().transform.position - transform.position).magnitude > 2.0f) {
				return;
			}

			if (Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("Fire1")){
				interacted = true;
			}

			if(!string.IsNullOrEmpty(tooltipText)) {
				// The tooltip appears at full strength at once and only fades out, at 2 per
				// second, taking 0.5 s.
				tooltipAlpha = 1.0f;
				tooltipTarget = 1.0f;
			}
		} else {
			tooltipTarget = 0.0f;
		}

		tooltipAlpha = Mathf.MoveTowards(tooltipAlpha, tooltipTarget, tooltipFadeSpeed*Time.deltaTime);
	}

	private void OnGUI() {
		if(tooltipAlpha > 0.0f && !string.IsNullOrEmpty(tooltipText)) {
			Vector3 position = transform.position;
			position += tooltipOffset;

			Vector3 guiPosition = Camera.main.WorldToScreenPoint(position);

			GUIStyle style = new GUIStyle(GUI.skin.label);
			style.fontSize = textSize;
			style.alignment = TextAnchor.MiddleCenter;

			// GUI y counts from the top, so the screen y is flipped; the 200-pixel box is centred
			// on the point.
			GUI.Label(new Rect(guiPosition.x-100.0f, Screen.height-guiPosition.y-100.0f, 200.0f, 200.0f), tooltipText, style);
		}
	}
}
