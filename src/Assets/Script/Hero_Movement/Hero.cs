using UnityEngine;
using System.Collections.Generic;

public class Hero : MonoBehaviour {
	//Storage for keys currently held by the player
	public Dictionary<string, int> keys;

	[SerializeField]
	private GameObject room;
	[SerializeField]
	private float moveSpeed = 10;
	[SerializeField]
	private GameObject camera;
	private GameObject nearThing;
	
	private Vector3 cameraDest;
	
	private CharacterController charController;
	
	private Transform myTransform;
	
	[SerializeField]
	private string nextScene = string.Empty;

	/// <summary>
	/// Counts Update frames, not seconds. A successful interaction resets it to
	/// interactCooldownMax, so holding Space can trigger a robot at most once every 3 frames.
	/// </summary>
	private int interactCooldown = 3;
	private int interactCooldownMax = 3;
	
	private bool levelComplete = false;

	public AudioClip pickupSound;

	[SerializeField]
	private int lives;

	/// <summary>
	/// Seconds left before the next hammer hit can cost a life. Update keeps counting it down, so
	/// one life is lost per 2 s of contact.
	/// </summary>
	private float lifeLossCooldown = 2;

	void Awake () {
		charController = GetComponent<CharacterController>();
		
		myTransform = transform;
		
		SetCameraDest();
	}
   
	void Start() {
		//Storage for keys currently held by the player
		keys = new Dictionary<string, int>();
	}
	
	public void LevelComplete() {
		levelComplete = true;
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.tag == "room") {
			if (other == room) {
				other.collider.enabled = false;
			} else {
				// The room being left gets its trigger back, so walking into it again fires
				// OnTriggerEnter. The current room's trigger stays off while the hero is inside.
				room.collider.enabled = true;
				room = other.gameObject;
				room.collider.enabled = false;
				SetCameraDest();
			}
		}
		if (other.tag == "Robot"){
			nearThing = other.gameObject;
		}
	}

	bool robotsAreAttacking() {
		Robot[] robots = FindObjectsOfType<Robot>();
		foreach(Robot robot in robots) {
			if(robot.isAttacking()) {
				return true;
			}
		}
		return false;
	}
	
	void OnTriggerExit(Collider other){
		if (other.tag == "Robot"){
			nearThing = null;
		}
	}
	
	void OnTriggerStay(Collider other) {
		if(other.tag == "Hammer" && lifeLossCooldown <= 0 && other.GetComponentInParent<Robot>().isAttacking()) {
			lives--;
			lifeLossCooldown = 2;
			if (lives <= 0){
				Application.LoadLevel(Application.loadedLevel);
				Debug.Log("You Died");
			}
		}
	}

	/// <summary>
	/// The camera goes behind the room by half the summed BoxCollider widths plus 2. For example,
	/// widths 8 and 4 give z = -8. Awake calls this, so room must be assigned.
	/// </summary>
	void SetCameraDest() {
		float totalWidth = 0.0f;
		foreach(BoxCollider collider in room.GetComponents<BoxCollider>()) {
			totalWidth += collider.size.x;
		}

		cameraDest = new Vector3(room.transform.position.x, room.transform.position.y, -totalWidth/2.0f-2.0f); //set cameraDest to a point (same x and y) behind the room, depending on its width
	}
	
	void MoveCamera() {
		Vector3 diff = cameraDest - camera.transform.position;

		// Each frame covers 10% of the remaining gap, so the easing depends on frame rate.
		if (diff.magnitude <= .1f) { return; } //only move the camera if we have to
		
		camera.transform.position += diff * .1f;
	}
	
	void Move() {
		Vector3 vel = Vector3.zero;

		float x = Input.GetAxis("Horizontal");
		vel += Vector3.right * x; //add right * x to vel

		float y = Input.GetAxis("Vertical");
		vel += Vector3.up * y; //add up * y to vel
		
		// Space counts while held and Fire1 only on press. This check runs before the idle return,
		// so the hero can interact while standing still.
		if(Input.GetKey(KeyCode.Space) || Input.GetButtonDown("Fire1")) {
			interact();
		}
		
		if(vel == Vector3.zero) {
			animation.CrossFade("anim_idle", .4f);
			return;
		} else {
			animation.CrossFade("anim_walk", .2f);
		}
		
		// Normalising keeps diagonal input from moving faster than moveSpeed units per second.
		vel = vel.normalized * moveSpeed;
		
		charController.Move((vel) * Time.deltaTime);
		
		myTransform.position = new Vector3(myTransform.position.x
		                                   , myTransform.position.y
		                                   , -0.5f); 		// keep z fixed
		
		// Vector3.forward serves as up, so the hero faces its motion within the xy plane. It turns
		// at most 500 degrees per second.
		Quaternion look = Quaternion.LookRotation(vel, Vector3.forward);
		
		myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, look, Time.deltaTime*500.0f);
	}
	
	void Update () {
		lifeLossCooldown -= 1.0f * Time.deltaTime;
		if (levelComplete) {
			// Starting from z -0.5 at 2 units per second, the hero passes -10 after about 4.75 s.
			myTransform.position += Vector3.back * Time.deltaTime * 2; //back away too slow open next scene
			myTransform.eulerAngles -= Vector3.up * Time.deltaTime * 1000;
			
			if (myTransform.position.z < -10) {
				Application.LoadLevel(nextScene);
			}
			
			return;
		}

		interactCooldown--;

		
		MoveCamera();
		Move();
	}
	
	//Returns the number of each key currently held.
	public Dictionary<string, int> getKeys()
	{
		return keys;
	}
	
	//Increments the Key keyName in keys by 1
	//Creates the key if it did not already exist
	public void addkey(string keyName)
	{
		// keys is created in Start, so this must not run before Start.
		if (keys.ContainsKey(keyName))
		{
			keys[keyName]++;
		} else
		{
			keys.Add(keyName, 1);
		}
		if (audio != null){
			audio.clip = pickupSound;
			audio.Play();
		}
	}
	
	//DO NOT USE
	//This function was added for testing purposes and should not be used within the level.
	//Please create a gameObject to store the appropriate information and send the
	//information to the player with a collision
	public void removekey(string keyName)
	{
		if (keys.ContainsKey(keyName))
		{
			keys[keyName]--;
		} else
		{
			Debug.LogWarning("Using a key you don't have!");
			keys.Add(keyName, -1);
		}
	}
	
	private void interact() {
		if(nearThing != null && interactCooldown <= 0) {
			Robot r = nearThing.GetComponent<Robot>();
			
			if(r != null) {
				// An empty RequiredKeys needs no key. Otherwise the hero must hold at least
				// NoRequiredKeys of that key.
				if(string.IsNullOrEmpty(r.RequiredKeys) || hasKey(r.RequiredKeys, r.NoRequiredKeys)) {
					r.interact();
					interactCooldown = interactCooldownMax;
				}
			}
		}
	}

	public int getLives (){
		return lives;
	}

	public bool hasKey(string name){
		if (keys.ContainsKey(name) && keys[name] > 0 ){
				return true;
		}
		return false;
	}
	
	public bool hasKey(string name, int no){
		if (keys.ContainsKey(name) && keys[name] >= no ){
			return true;
		}
		return false;
	}
}
