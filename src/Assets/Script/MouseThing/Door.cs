/*
 * Slides the door along its local z toward the open or closed depth every frame. When laser goals
 * are set, they decide the state: the door stays open while any goal is unmet and closes once all
 * are met.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
	[SerializeField]
	private bool startsOpen;
	
	[SerializeField]
	private float closedZ;
	
	[SerializeField]
	private float openZ = -3.0f;
	
	[SerializeField]
	private float openCloseSpeed = 10.0f;

	public Objective[] laserGoals = new Objective[0];
	
	public bool isOpen { get; private set; }

	// Use this for initialization
	void Start() {
		isOpen = startsOpen;
	}
	
	// Update is called once per frame
	void Update()
	{
		// With no goals, isOpen keeps the value taken from startsOpen.
		if(laserGoals.Length > 0) {
			bool active = true;

			foreach(Objective goal in laserGoals) {
				// Null entries are skipped, so a list holding only nulls counts as all met and
				// closes the door.
				if(goal == null) {
					continue;
				}

				if(!goal.objective) {
					active = false;
					break;
				}
			}

			SetOpen(!active);
		}

		float targetPosition = isOpen ? openZ : closedZ;

		Vector3 position = transform.localPosition;

		// At 10 units per second, moving from 0 to -3 takes 0.3 seconds.
		position.z = Mathf.MoveTowards(position.z, targetPosition, openCloseSpeed * Time.deltaTime);
		
		transform.localPosition = position;
	}

	void SetOpen(bool open) {
		if(isOpen == open) {
			return;
		}

		isOpen = open;
	}
}
