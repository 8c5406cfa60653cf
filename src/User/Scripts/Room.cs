using UnityEngine;

/// <summary>
/// Holds an inspector-set leftBoundary.
/// </summary>
public class Room : MonoBehaviour {
    [SerializeField] private float leftBoundary;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
