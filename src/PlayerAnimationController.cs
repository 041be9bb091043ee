/*
 * Plays player animator states by name through a static instance. A side step schedules a return
 * to running after 0.33 s, and a jump cancels that pending return. The run state is skipped
 * outside Playing and switches to its magnet variant while the magnet is on.
 */
using UnityEngine;

public class PlayerAnimationController : MonoBehaviour {

    public static PlayerAnimationController instance;
    private Animator m_Animator;

    private void Awake()
    {
        instance = this;
        m_Animator = GetComponent<Animator>();
    }

    public void PlayRunAnimation()
    {
        // Rolling is cleared even when the state check below returns early.
        PlayerScript.instance.isRolling = false;
        if (GameManager.gameState != GameManager.GameState.Playing)
        {
            return;
        }

        if (PlayerPowerManager.instance.isMagnetEnabled)
        {
            m_Animator.Play("RunWithMagnet");
        }
        else
        {
            m_Animator.Play("Run");
        }
    }
    
    internal void PlayJumpAnimation()    {
        if (GameManager.gameState != GameManager.GameState.Playing)
        {
            return;
        }
        // Stops a side step's pending return to running from overriding the jump.
        CancelInvoke("PlayRunAnimation");
        m_Animator.Play("Jump");
    }

    internal void PlayDeathAnimation(bool isTrain)
    {  
        m_Animator.Play("Die");
    }

    internal void StopRunAnimation()
    {

        m_Animator.Stop();
    }

    internal void PlaySideL()
    {
        m_Animator.Play("Side_L");
        // The run or magnet-run clip resumes 0.33 s after a side step, unless a jump comes first.
        Invoke("PlayRunAnimation", 0.33f);
    }

    internal void PlaySideR()
    {
        m_Animator.Play("Side_R");
        Invoke("PlayRunAnimation", 0.33f);
    }
}
