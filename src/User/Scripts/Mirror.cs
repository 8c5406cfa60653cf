/*
 * Holds a two-state facing that Laser reads to pick a turn direction; Flip toggles it and rotates
 * the object 90 degrees about z to match.
 */
using UnityEngine;

public class Mirror : MonoBehaviour {
    [SerializeField] private bool face = true;

    private void Start() { }

    public bool Face {
        get { return face; }
    }

    public void Flip() {
        face = !face;
        transform.eulerAngles += new Vector3(0, 0, 90);
    }

    private void Update() { }
}
