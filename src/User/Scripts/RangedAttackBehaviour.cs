/*
 * Runs a timed attack cycle for a robot. While it is active and the hero stays in its trigger, a
 * cooldown counts down, then an attack plays for attackDuration seconds with a hit moment at
 * hitTime. It starts inactive and plays the dead animation until Robot activates it. The cooldown
 * is reset when an attack starts, when it ends and when the hero leaves the trigger.
 */
using System.Collections.Generic;
using UnityEngine;

public class RangedAttackBehaviour : MonoBehaviour {
    private Robot myRobot { get; set; }
    private Animator myAnimator { get; set; }

    [SerializeField] private float firstCooldownTime = 3f;
    [SerializeField] private float attackDuration;
    [SerializeField] private float cooldownTime;
    [SerializeField] private float hitTime;
    [SerializeField] private float chargeUpMax;
    private float chargeUp;

    [SerializeField] private Hero hero;

    // animation triggers
    public bool triggered = false;

    public bool isAttacking { get; private set; }

    // how long the attack has been going
    private float attackTime { get; set; }

    // how long until the robot can attack again
    private float cooldownTimeLeft { get; set; }

    private bool isActive;

    // sound of bastard attacking
    public AudioClip hitSound;

    [SerializeField] private TriggerTracker[] hitVolumes = new TriggerTracker[0];
    private static HashSet<Collider> DoHit_HitColliders = new HashSet<Collider>();

	// Use this for initialization
	void Start () {
        myRobot = GetComponent<Robot>();
        myAnimator = GetComponent<Animator>();

        this.cooldownTimeLeft = this.firstCooldownTime;

        this.isAttacking = false;
        if (hero == null) {
            hero = FindObjectOfType<Hero>();
        }

        // hammer robots are dead at the start and have to be activated by the player
        if (myAnimator != null) {
            myAnimator.Play("anim_mchammer_die");
        }

	}
	
	// Update is called once per frame
	void Update () {
        // isActive starts false, so nothing runs until Robot calls activate.
        if (!isActive) return;

        if (myRobot == null || hero == null) {
            return;
        }
        // The cooldown only ticks between attacks, so the first attack waits firstCooldownTime,
        // which defaults to 3 seconds.
        if (!this.isAttacking) {
            this.cooldownTimeLeft -= Time.deltaTime;

        }
        if (!this.isAttacking && triggered && this.cooldownTimeLeft <= 0f) {
			this.StartAttack();
        }
        this.UpdateAttack();
	}

    private void chargeAttack() {
        chargeUp -= 1;

        if (chargeUp <= 0)
        {
            this.StartAttack();
        }
    }

    // Start the attack
    private void StartAttack()
    {
        if (this.isAttacking)
        {
            Debug.LogError("Already attacking");
            return;
        }

        rigidbody.velocity = new Vector3(0, 0, 0);
        rigidbody.angularVelocity = new Vector3(0, 0, 0);

        // animation begin
        if (myAnimator != null) {
            myAnimator.Play("anim_mchammer_attack");
        }
        if (audio != null) {
            audio.PlayOneShot(hitSound);
        }

        // state begin
        this.isAttacking = true;
        this.attackTime = 0f;
        cooldownTimeLeft = cooldownTime;
    }

    private void UpdateAttack()
    {
        if (!this.isAttacking)
        {
            return;
        }

        // Comparing the previous and new elapsed times fires DoHit at most once, on the frame that
        // crosses hitTime. With hitTime 0.5, frames ending at 0.48 and 0.52 trigger it on the
        // second frame. Because attackTime starts at 0, a hitTime of 0 or less never fires.
        float lastAttackTime = this.attackTime;
        this.attackTime += Time.deltaTime;

        // peak
        if (lastAttackTime < this.hitTime &&
            this.attackTime >= this.hitTime)
        {
            this.DoHit();
        }

        // end
        if (this.attackTime >= this.attackDuration)
        {
            this.StopAttack();
        }
    }

    private void DoHit()
    {
        // So Desperate For Something Better
        foreach (TriggerTracker hitVolume in hitVolumes)
        {
            foreach (Collider c in hitVolume.colliders)
            {
                DoHit_HitColliders.Add(c);
            }
        }

        DoHit_HitColliders.Clear();
    }

    private void StopAttack()
    {
        // animation end
        if (myAnimator != null)
        {
            myAnimator.Play("anim_mchammer_walk");
        }

        // state end
        this.isAttacking = false;
        // Resetting here as well as in StartAttack means the wait before the next attack is
        // counted from the end of this attack.
        this.cooldownTimeLeft = this.cooldownTime;
    }

    public void activate() {
        // Robot calls this every frame while the hero is near, so the check keeps the walk
        // animation from restarting each time.
        if (!isActive) {
            myAnimator.Play("anim_mchammer_walk");
            isActive = true;
        }
    }

    public void deactivate() {
        isActive = false;
    }
    
    void OnTriggerStay(Collider other) {
        if (other.gameObject.tag == ("Hero"))
        {
            triggered = true;
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.gameObject.tag == ("Hero"))
        {
            triggered = false;
            // A hero who leaves and re-enters must wait a full cooldown again.
            cooldownTimeLeft = cooldownTime;
        }
    }
}
