/*
 * Keeps a growing pool of copies of one prefab under this object. GetObject returns the first
 * inactive copy in list order; otherwise it instantiates a new one at the origin, parents it here
 * and adds it to the list. A reused copy comes back still inactive.
 */
using System.Collections;
using UnityEngine;

public class ObjectPooling : MonoBehaviour {

    public GameObject objectToPool;
    internal ArrayList objectArrayList;

    // Use this for initialization
    void Awake ()
    {
        objectArrayList = new ArrayList();
    }



    internal GameObject GetObject()
    {
        GameObject tempObj = null;
        for (int i = 0; i < objectArrayList.Count; i++)
        {
            if (!((GameObject)objectArrayList[i]).activeSelf)
            {
                tempObj = (GameObject)objectArrayList[i];
                break;
            }
        }

        if (tempObj != null)
        {
            return tempObj;
        }
        
            tempObj = Instantiate(objectToPool, Vector3.zero, Quaternion.identity);
            tempObj.transform.parent = transform;
            objectArrayList.Add(tempObj);
            return tempObj;
    }
}
