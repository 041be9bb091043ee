/*
 * Reacts to the player's trigger contacts by the other collider's tag. Obstacles end the game, or
 * are hidden with an explosion while the shield is on. Pickups play sounds and particles, then
 * switch a power on or count a coin. Unlisted tags are ignored.
 */
using UnityEngine;

public class PlayerCollisionDetector : MonoBehaviour {
  
    void OnTriggerEnter(Collider other)
    {
        switch (other.tag)
        {
            case "Side Collider":
                // Hitting a side collider sends the target lane back to the one the player came
                // from, so the lane change bounces.
                PlayerScript.instance.currentLane = PlayerScript.instance.previousLane;
                break;

            case "SmallBarigade":

                if (PlayerPowerManager.instance.isShieldEnabled)
                {
                    SoundFxManager.instance.Explosion();
                    PlayerScript.instance.destorySFX.playbackSpeed = 2;
                    PlayerScript.instance.destorySFX.Play();
                    // The obstacle is deactivated rather than destroyed.
                    other.gameObject.SetActive(false);
                }
                else
                {
                    PlayerScript.instance.deathSFX.Play();
                    GameManager.instance.GameIsOver();
                    PlayerAnimationController.instance.PlayDeathAnimation(false);
                }
                break;
            case "Train":
                if (PlayerPowerManager.instance.isShieldEnabled)
                {
                    SoundFxManager.instance.Explosion();
                    PlayerScript.instance.destorySFX.playbackSpeed = 2;
                    PlayerScript.instance.destorySFX.Play();
                    
                    // Hides the collider's parent, so the whole train disappears and not only the
                    // part that was touched.
                    other.gameObject.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    PlayerScript.instance.deathSFX.Play();
                    GameManager.instance.GameIsOver();
                    PlayerAnimationController.instance.PlayDeathAnimation(true);
                }
                break;
            case "MagnetPower":
                SoundFxManager.instance.PlayMagnetSound();
                PlayerScript.instance.magnetSFX.Play();
                PlayerPowerManager.instance.EnableMagnet();
                // Power pickups are destroyed outright, unlike coins and obstacles, which are only
                // deactivated.
                Destroy(other.gameObject);
                break;
            case "Shield":
                SoundFxManager.instance.PlayShieldSound();
                PlayerPowerManager.instance.EnableShield();
                Destroy(other.gameObject);
                break;
            case "Coin":
                SoundFxManager.instance.PlayCoinSound();
                PlayerScript.instance.coinSFX.playbackSpeed = 5;
                PlayerScript.instance.coinSFX.Play();
                GamePlayGUI.instance.OnCoinCollected();
                // Deactivated, so an ObjectPooling pool holding this coin can hand it out again.
                other.gameObject.SetActive(false);

                break;
            case "CoinDoubler":
                SoundFxManager.instance.PlayCoinDoublerSound();
                PlayerScript.instance.coinDoublerSFX.Play(true);
                PlayerPowerManager.instance.EnableCoinDoubler();
                Destroy(other.gameObject);
                break;
            case "CoinChest":
                PlayerPowerManager.instance.OnCoinChest();
                SoundFxManager.instance.PlayChestSound();
                Destroy(other.gameObject);
                break;

        }
    }
}
