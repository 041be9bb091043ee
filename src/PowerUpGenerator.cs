/*
 * Spawns at most one power-up at a time: GenerateRandomPower returns early while isPowerOnScreen
 * is set, and otherwise picks a random prefab and lane.
 */
using UnityEngine;

public class PowerUpGenerator : MonoBehaviour {

    public static PowerUpGenerator instance;
    public GameObject[] powerUps;
    internal bool isPowerOnScreen;

    void Awake()
    {
        instance = this;
    }

    internal void GenerateRandomPower(Vector3 pos)
    {
        if (isPowerOnScreen)
        {
            return;
        }
        isPowerOnScreen = true;
        // The integer Range excludes its upper bound, giving lane 0, 1 or 2.
        pos.x = GameManager.instance.lanePositions [Random.Range(0,3)];
        Instantiate(powerUps[Random.Range(0, powerUps.Length)], new Vector3(pos.x, pos.y, pos.z), Quaternion.identity);
    }
}
