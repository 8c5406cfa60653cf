/*
 * Draws the Hero's lives and gear count in the top-left corner. Escape or Start toggles a pause
 * menu with Resume and Quit buttons, drawn instead of the counters while paused.
 */
using UnityEngine;

public class HUD : MonoBehaviour {

	private bool isPaused = false;
	private Hero hero;
	[SerializeField]
	private Texture2D livesThree;
	[SerializeField]
	private Texture2D livesTwo;
	[SerializeField]
	private Texture2D livesOne;
	[SerializeField]
	private Texture2D gearImage;
	private bool isInGame = true;
	[SerializeField]
	private int timeCount = 10;
	[SerializeField]
	private int maxTime = 10;

	void Start () {
		hero = FindObjectOfType<Hero>();
	}
	
	// Update is called once per frame
	void Update () {
		checkKeys();
	}
	
	void checkKeys(){
		// Counts down every frame, so holding the key toggles at most once every maxTime frames,
		// 10 by default.
		timeCount --;
		if (Input.GetKey(KeyCode.Escape) || Input.GetButton("Start")){
			if (timeCount <= 0){
				isPaused = !isPaused;
				timeCount = maxTime;
			}
		}
	}
	
	void OnGUI(){
		if (isPaused){
			// Each button's top-left corner sits at screen centre, with Quit 60 pixels below
			// Resume.
			if (GUI.Button(new Rect(Screen.width/2, Screen.height/2, 200.0f, 50.0f), "Resume Game")){
				isPaused = false;
			}
			if (GUI.Button(new Rect(Screen.width/2, Screen.height/2 + 60, 200.0f, 50.0f), "Quit Game")){
				Application.Quit();
			}
		} else if (isInGame){ 
		
			if (!hero){
				return;
			}
	
				// Lives outside 1 to 3 draw nothing; every lives image uses livesOne's size
				// halved.
				switch(hero.getLives()){
				case 1:
					GUI.DrawTexture(new Rect(0, 0, livesOne.width/2, livesOne.height/2), livesOne);
					break;
				case 2:
					GUI.DrawTexture(new Rect(0, 0, livesOne.width/2, livesOne.height/2), livesTwo);
					break;
				case 3:
					GUI.DrawTexture(new Rect(0, 0, livesOne.width/2, livesOne.height/2), livesThree);
					break;
				case 0:
					break;
				}
			
			
			if (hero.hasKey("Gear")){
				for (int i = 0; i < hero.getKeys()["Gear"]; i++){
					// Gear icons start right of the lives image: with livesOne 200 wide and a gear
					// 64 wide, they sit at x 100, 132 and 164.
					int gearX = livesOne.width / 2;
					gearX += i * gearImage.width / 2;
					 GUI.DrawTexture(new Rect(gearX, 0, gearImage.width/2, gearImage.height/2), gearImage);
				}
			}
			
			
		}
	}
}
