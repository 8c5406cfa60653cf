/*
 * Drives a robot through broken, repairing and working states. Each interaction made while the
 * hero holds the required key counts down noRequiredKeys, and when the count reaches zero the
 * robot marks its Objective met and starts working. While it works, Update chooses each frame
 * between patrolling, or chasing plus attacking, based on the hero's distance, and it suspends
 * movement during an attack.
 */
using UnityEngine;

public class Robot : MonoBehaviour {
    private enum Mode { broken, repairing, working };

    private PatrolBehavior pb;
    private ChaseHeroBehaviour ch;
    private RangedAttackBehaviour ra;

    Interact inter;

    public AudioClip fixSound;
    public AudioClip activateSound;

    [SerializeField] private string requiredKeys;
    [SerializeField] private int noRequiredKeys;

    public string RequiredKeys {
        get { return requiredKeys; }
    }

    public int NoRequiredKeys {
        get { return noRequiredKeys; }
    }

	private Mode mode { get; set; }

	// Use this for initialization
	void Start() {
        mode = Mode.broken;

        inter = GetComponent<Interact>();
        ch = GetComponent<ChaseHeroBehaviour>();
        pb = GetComponent<PatrolBehavior>();
        ra = GetComponent<RangedAttackBehaviour>();

        // The body stays kinematic until the robot works, so physics does not move a broken robot.
        rigidbody.isKinematic = true;

        UpdateTooltip();
	}
	
	// Update is called once per frame
	void Update () {
        // Interact with the robot in some way
        if (inter.Interacted()) {
            interact();
        }

		if(mode == Mode.working) {
            rigidbody.isKinematic = false;

            // Within chase distance the robot chases and may attack; otherwise it patrols. A
            // running attack then overrides both movement behaviours for this frame.
            if (ch.withinDistance())
            {
                pb.deactivate();
                ch.activate();
                ra.activate();
            }
            else
            {
                pb.activate();
                ch.deactivate();
                ra.deactivate();
            }
            if (ra.isAttacking)
            {
                ch.deactivate();
                pb.deactivate();
            }
            
		}
		else { 
     	    // A robot that is not working replays the death animation from 1 second in, every
     	    // frame.
     	    animation["anim_die"].time = 1;
	        animation.CrossFade("anim_die", 1f);
		}
	}

    void Awake() {
        inter = GetComponent<Interact>();
    }

    // Interact with this object to repair or install the robot
    public void interact() {
        Hero hero = GameObject.FindGameObjectWithTag("Hero").GetComponent<Hero>();

        // Check if the hero has the key or we don't need a key
        bool heroHasKey = (string.IsNullOrEmpty(requiredKeys) || hero.hasKey(requiredKeys, 1));

        // Start the repairing process
        if (mode == Mode.broken) {
            if (heroHasKey) {
                mode = Mode.repairing;
                if (audio != null) {
                    audio.PlayOneShot(fixSound);
                }
            }
        }

        // Repairing
        if (mode == Mode.repairing) {
            // The broken branch falls through into this one, so the interaction that starts the
            // repair also spends the first key. With noRequiredKeys 2, the first interaction
            // leaves 1, and the second leaves 0 and starts the robot. With an empty requiredKeys,
            // each interaction counts down without removing a key.
            if (heroHasKey) {
                noRequiredKeys--;

                // Remove Key if applicable
                if (!string.IsNullOrEmpty(requiredKeys) ) {
                    hero.removekey(requiredKeys);
                }
            }
        }

        // We are done! Start it up!
        if (mode == Mode.repairing && noRequiredKeys <= 0) {
            // A starting count of 0 or less makes the first interaction finish the repair, since
            // the count is decremented before this check.
            Objective tmpObj = GetComponent<Objective>();
            if (tmpObj) {
                tmpObj.objective = true;
            }

            mode = Mode.working;

            pb.activate();
            ch.activate();
            ra.activate();

            animation.CrossFade("anim_idle", 1f);

            if (audio != null) {
                audio.PlayOneShot(activateSound);
            }
        }

        UpdateTooltip();
    }

    // Show to the player the status of interacting with this object
    private void UpdateTooltip() {
        if (inter != null) {
            if (mode == Mode.broken || mode == Mode.repairing) {
                // The tooltip shows the remaining count and is refreshed after every interaction.
                inter.tooltipText = "Install Gear (" + NoRequiredKeys + " Missing)";
            } else {
                inter.tooltipText = string.Empty; 
            }
        }
    }

    public bool isAttacking() {
        return this.ra.isAttacking;
    }
    public bool isAlive() {
        if (this.mode == Mode.working) {
            return true;   
        }
        return false;
    }
    
    public void repair() {
    }
}
