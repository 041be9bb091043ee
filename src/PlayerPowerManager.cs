/*
 * Tracks the shield, magnet and coin-doubler flags and turns each one off with a timed Invoke
 * whose delay is the matching GameProps value in seconds. Re-enabling a power cancels its pending
 * disable first, so the timer restarts instead of stacking. Each disable, and a coin chest, clears
 * PowerUpGenerator.isPowerOnScreen, which lets the next platform reposition spawn another
 * power-up.
 */
using UnityEngine;

public class PlayerPowerManager : MonoBehaviour {

    public static PlayerPowerManager instance;
    
    internal bool isMagnetEnabled ;
    internal bool isShieldEnabled ;
    internal bool isCoinDoublerEnabled ;

    void Awake()
    {
        instance = this;
    }


    void resetRunAnim()
    {
        PlayerAnimationController.instance.PlayRunAnimation();
    }

    internal void EnableShield()
    {
        isShieldEnabled = true;
        PlayerScript.instance.shieldSFX.Play("Idle");
        // The animator state name is built from the power, so a power of 5 plays "5Sec".
        PlayerScript.instance.shieldSFX.Play(GameProps.m_CurrentShieldPower+"Sec");
        CancelInvoke("DisableShield");
        // With the default power of 0, the shield is switched off on the next Invoke pass.
        Invoke("DisableShield", GameProps.m_CurrentShieldPower);
        GamePlayGUI.instance.m_ShieldBar.StartCountDown(GameProps.m_CurrentShieldPower);
    }

    /// <summary>
    /// The revive shield lasts a fixed 3 s and skips the Idle state.
    /// </summary>
    internal void EnableReviveShield()
    {
        isShieldEnabled = true;
        CancelInvoke("DisableShield");

        PlayerScript.instance.shieldSFX.Play("3Sec");
        GamePlayGUI.instance.m_ShieldBar.StartCountDown(3);

        Invoke("DisableShield", 3);
    }

    internal void DisableShield()
    {
        // This runs for the revive shield as well, so its expiry also frees the power-up slot.
        PowerUpGenerator.instance.isPowerOnScreen = false;

        isShieldEnabled = false;
    }

    internal void EnableMagnet()
    {
        isMagnetEnabled = true;
        // The magnet model is chosen by the active character index, matching the body enabled in
        // PlayerScript.Awake.
        PlayerScript.instance.magnetObject[PlayerScript.instance.currentActiveChar].SetActive(true);
        // The flag is set first so the run animation picks "RunWithMagnet".
        PlayerAnimationController.instance.PlayRunAnimation();
        CancelInvoke("DisableMagnet");
        Invoke("DisableMagnet", GameProps.m_CurrentMagnetPower);
        GamePlayGUI.instance.m_MagnetdBar.StartCountDown(GameProps.m_CurrentMagnetPower);
    }

    void DisableMagnet()
    {
        isMagnetEnabled = false;
        PowerUpGenerator.instance.isPowerOnScreen = false;
        PlayerScript.instance.magnetObject[PlayerScript.instance.currentActiveChar].SetActive(false);
        // Called after the flag is cleared so the plain run state returns.
        PlayerAnimationController.instance.PlayRunAnimation();
    }

    internal void EnableCoinDoubler()
    {
        isCoinDoublerEnabled = true;
        CancelInvoke("DisableCoinDoubler");
        Invoke("DisableCoinDoubler", GameProps.m_CurrentCoinDoublerPower);
        GamePlayGUI.instance.m_DoubleCoinBar.StartCountDown(GameProps.m_CurrentCoinDoublerPower);
    }

    void DisableCoinDoubler()
    {
        PowerUpGenerator.instance.isPowerOnScreen = false;
        isCoinDoublerEnabled = false;
    }
    internal void OnCoinChest()
    {
        PowerUpGenerator.instance.isPowerOnScreen = false;
        GamePlayGUI.instance.OnCoinChest();
    }
}
