/*
 * Tracks a locked flag that the hero can change only once: a keyed lock opens by spending one of
 * the hero's matching keys and closes by handing one back, while a lock whose key name is empty
 * simply toggles. Start resets the lock to locked and usable, whatever values the inspector holds.
 */
using UnityEngine;

public class GameLock : MonoBehaviour {
    // set to true at start
    // false if hero's key matches keyName

    [SerializeField] private bool locked;
    
    [SerializeField] private bool usable;

    [SerializeField] private string keyName;

    private void Start() {
        locked = true;
        usable = true;
    }

    private void Update() { }

    public void setUnlocked() {
        locked = false;
    }

    public void setLocked() {
        locked = true;
    }

    public void flipLock() {
        locked = !locked;
    }

    public void interact(Hero hero) {
        if (usable && keyName != string.Empty) {
            if (locked == true) { 
                // When the hero lacks the key nothing changes and usable stays true, so the hero
                // can try again later.
                if (hero.hasKey(keyName)) {
                    UnlockLoseKey(hero);
                    usable = false;
                }
            } else if (locked == false) {
                LockGainKey(hero);
                usable = false;
            }
        }
        else if (usable && keyName == string.Empty) {
            flipLock();
            usable = false;
        }
    }

    private void LockGainKey(Hero hero) {
        if (locked == false) {
            locked = true;
            // Adds one to an existing key count, or creates the entry with a count of one.
            if (hero.keys.ContainsKey(keyName)) {
                    hero.keys[keyName]++;
            }
            else {
	            hero.keys.Add(keyName, 1);
            }
        }
    }

    private void UnlockLoseKey(Hero hero) {
        if (locked == true && hero.hasKey(keyName)) {
            hero.keys[keyName]--;
            locked = false;
        }
    }
}
