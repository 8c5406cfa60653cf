/*
 * Sends the hero to the paired portal on entering this trigger, then disables both portals so that
 * arriving inside the other one does not send the hero straight back. Each portal enables itself
 * again when the hero leaves its trigger.
 */
using UnityEngine;

public class Portal : MonoBehaviour {
    [SerializeField] private GameObject otherPortal;
    public bool disabled = false;



    private void Start() { }

    private void Update() { }

    private void OnTriggerEnter(Collider other) {
        
        // check to make sure it's the hero
        if ((other.tag == "Hero") && !disabled)
        {
            teleport(other);
        }

    }
    
    public void activate() {
        disabled = false;
    }
    
    public void deactivate() {
        disabled = true;
    }

    public bool isActive() {
        return !disabled;
    }

    private void teleport(Collider other) {

        float x, y, z;
            x = this.otherPortal.transform.position.x;
            y = this.otherPortal.transform.position.y;
            // The destination is set back in z by the depth of the other portal's renderer bounds.
            z = this.otherPortal.transform.position.z - this.otherPortal.renderer.bounds.size.z;

        other.transform.position = new Vector3(x, y, z);
        this.otherPortal.GetComponent<Portal>().deactivate();
        this.deactivate();
    }

    private void OnTriggerExit(Collider other) {
        
        // check to make sure it's the hero
        if (other.tag == "Hero") {
            activate();
        }
    }
}
