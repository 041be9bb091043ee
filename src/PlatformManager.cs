/*
 * Lays track pieces end to end: each piece is placed at spawnPoint, and its child named "Spwan
 * Point" becomes the next spawnPoint. Start builds minNoOfPlatform copies of the first prefab, 0.1
 * s apart. RePosition moves an existing piece to the front, and each placement asks BlockManager
 * for blocks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlatformManager : MonoBehaviour {

    public static PlatformManager instance;

    public Vector3 startPos;
    public GameObject[] platform;
    internal Vector3 spawnPoint;
    public ArrayList platformArrayList;

    public int minNoOfPlatform = 4;

    private int Count;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start ()
    {
        platformArrayList = new ArrayList();

        spawnPoint = startPos;

        StartCoroutine(GenerateInitialPlatforms());
    }

    IEnumerator GenerateInitialPlatforms()
    {
        for (int i = 0; i < minNoOfPlatform; i++)
        {
            Count++;
            GameObject temp = Instantiate(platform[0], spawnPoint, Quaternion.identity);
            // The child's world position is read after instantiation, so the next piece starts
            // where this one ends.
            spawnPoint = temp.transform.FindChild("Spwan Point").position;

            platformArrayList.Add(temp);
            BlockManager.instance.GenerateBlock(temp.transform.position);

            yield return new WaitForSeconds(0.1f);
        }
    }

    internal void RePosition(Transform temp)
    {
        temp.position = spawnPoint;
        // Read after the move so the next spawn point lies ahead of the relocated piece; the
        // power-up below uses that new point.
        spawnPoint = temp.FindChild("Spwan Point").position;
        BlockManager.instance.GenerateBlock(temp.transform.position);
        PowerUpGenerator.instance.GenerateRandomPower(spawnPoint);



    }
}
