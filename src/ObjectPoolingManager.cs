/*
 * Exposes the coin pool and the rock pool arrays through a static instance that is set in Awake.
 */
using UnityEngine;

public class ObjectPoolingManager : MonoBehaviour {

    public static ObjectPoolingManager instance;

    public ObjectPooling coinPool;
    public ObjectPooling[] RockPool;
    public ObjectPooling[] SlantRockPool;
    public ObjectPooling[] SmallRockPool;
    // Use this for initialization
    void Awake ()
    {
        instance = this;
    }

}
