/*
 * Pushes GameManager.platformCurveAmount into the _QOffset shader property at Start. A renderer
 * with several materials gets per-instance copies; otherwise the shared material is used, which
 * changes every renderer that uses it.
 */
using UnityEngine;

public class SetShaderOffsets : MonoBehaviour {
	
	void Start () {
        if (GetComponent<Renderer>().materials.Length > 1)
        {
            GetComponent<Renderer>().materials[0].SetVector("_QOffset", GameManager.instance.platformCurveAmount);
            GetComponent<Renderer>().materials[1].SetVector("_QOffset", GameManager.instance.platformCurveAmount);
        }
        else
        {
            GetComponent<Renderer>().sharedMaterial.SetVector("_QOffset", GameManager.instance.platformCurveAmount); 
        }
	}
}
