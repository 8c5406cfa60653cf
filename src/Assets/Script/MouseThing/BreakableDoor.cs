/*
 * Hides this door when a hammer collider enters its trigger while the linked robot is attacking,
 * and marks the door's Objective as met if it has one.
 */
using UnityEngine;

public class BreakableDoor : MonoBehaviour
{
	[SerializeField]
	private GameObject robot;
	private Robot r;
	// Use this for initialization
	void Start ()
	{
		r = robot.GetComponent<Robot>();
	}

	// Update is called once per frame
	void Update ()
	{

	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Hammer"){
			if (gameObject.activeSelf){ 
				if(r.isAttacking())
				{
					gameObject.SetActive(false);
					if (GetComponent<Objective>()){
						GetComponent<Objective>().objective = true;
					}
				}
			}
		}
	}
}
