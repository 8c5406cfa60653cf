/*
 * Tints the entry and exit objects red at start and makes both active as soon as a Hero-tagged
 * collider enters this trigger.
 */
using UnityEngine;

public class CutOff : MonoBehaviour
{
	private GameObject LockOff;
	[SerializeField]
	private GameObject entry;
	[SerializeField]
	private GameObject exit;
	// Use this for initialization
	void Start ()
	{
		// Either reference can be left empty, and an object without a renderer is skipped, so
		// neither causes an error at start.
		if (entry != null && entry.renderer != null)
		{
			entry.renderer.material.color = Color.red;
		}
		if (exit != null && exit.renderer != null)
		{
			exit.renderer.material.color = Color.red;
		}

	}

	// Update is called once per frame
	void Update ()
	{
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Hero")
		{
			entry.SetActive(true);
			exit.SetActive(true);
		}
	}
}
