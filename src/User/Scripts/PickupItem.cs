using UnityEngine;

public class PickupItem : MonoBehaviour {

    [SerializeField] private string keyName;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Disabling the pickup after giving its key stops it from being collected twice.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (other.tag == "Hero") {
            other.GetComponent<Hero>().addkey(keyName);
            gameObject.SetActive(false);
        }
    }
}
