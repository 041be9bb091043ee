/*
 * Popup that shows one message child picked by SetMenu and closes itself from a button or Escape.
 */
using UnityEngine;

public class NoMoreGoodsController : MonoBehaviour
{
	public void CloseGoods()
	{
		SoundFxManager.instance.PlayButtonClickSound();
		gameObject.SetActive(false);
	}

	public void SetMenu(int _ID)
	{
		// Children 2 and 3 are the alternatives; _ID picks which one shows.
		transform.GetChild(2).gameObject.SetActive(false);
		transform.GetChild(3).gameObject.SetActive(false);
		transform.GetChild(_ID).gameObject.SetActive(true);
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			CloseGoods();	
		}
	}
}
