using UnityEngine;

public class DoNotDistroy : MonoBehaviour {
    // Use this for initialization
    void Start () {
        // Keeps this object when a new scene loads.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
