/*
 * Shows a bar that drains from full to empty over a given time, then hides itself and refills.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerUpBarController : MonoBehaviour
{

	public Image m_FillBar;
	float m_TimeOut;
	float m_DefTime;

	public void StartCountDown(float _TimeOut)
	{
		m_TimeOut = _TimeOut;
		m_DefTime = m_TimeOut;
		m_FillBar.fillAmount = 1;
		// Cancelling first means a new call restarts the countdown from full instead of running
		// two timers.
		if(IsInvoking("Ticking"))
		{
			CancelInvoke("Ticking");
		}
		gameObject.SetActive(true);
		InvokeRepeating("Ticking", 0, Time.deltaTime);
	}

	void Ticking()
	{
		if(m_TimeOut <= 0)
		{
			gameObject.SetActive(false);
			m_FillBar.fillAmount = 1;
			return;
		}

		// Each tick removes the elapsed fraction of the total; for example, 0.02 s of a 10 s
		// timeout removes 0.002.
		m_FillBar.fillAmount -= (Time.deltaTime / m_DefTime);
		m_TimeOut -= Time.deltaTime;
	}

}
