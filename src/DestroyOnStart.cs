/*
 * Destroys the game object it is attached to when it awakes.
 */
using UnityEngine;

public class DestroyOnStart : MonoBehaviour {
	
	void Awake () {
        Destroy(gameObject);
	}
}
