/*
 * Reads the first touch as swipes and forwards each as one command to PlayerScript, and also
 * starts the game from the Start state. Began stores a start point, Moved fires once the finger is
 * 10 pixels away, and Ended or Canceled re-arms; swiping and eventSent carry that state between
 * frames, so one touch gives at most one command.
 */
using UnityEngine;

public class MiniGestureRecognizer : MonoBehaviour{

    bool swiping=false, eventSent=false;
    Vector2 lastPosition;

    void Start () {
        // Starts a run 0.1 s after this component starts, even with no touch, but only if the game
        // is still in the Start state.
        Invoke("StartGame", 0.1f);
    }

    void StartGame()
    {
        if (GameManager.gameState == GameManager.GameState.Start)
        {
            GameManager.instance.StartGame();
        }
    }

    // Update is called once per frame
    void Update (){
        if (Input.touchCount == 0)
        {
            return;
        }
        if (GameManager.gameState == GameManager.GameState.Start)
        {
            GameManager.instance.StartGame();
        }

        if (GameManager.gameState!=GameManager.GameState.Playing)
        {
            return;
        }

        if (Input.touches[0].phase== TouchPhase.Began)
        {
            // A Began while swiping is still set keeps the earlier start point; only Ended or
            // Canceled clears it.
            if (!swiping)
            {
                swiping = true;
                lastPosition = Input.GetTouch(0).position;
            }

            return; 
        }
        else if (Input.touches[0].phase == TouchPhase.Moved)
        {
            if (!eventSent)
            {
                float distance = Vector2.Distance(lastPosition, Input.touches[0].position);

                // Under 10 pixels nothing fires and eventSent stays false, so later moves of the
                // same touch are measured again.
                if (distance < 10)
                {
                    return;
                }

                Vector2 v = Input.touches[0].position - lastPosition;
                // The angle is measured from straight left, 0 to 180 degrees, and the y test below
                // picks the half-plane; a drag from (100,100) to (100,160) gives 90 degrees
                // upward, which is Up.
                float angle = Vector2.Angle(v, -Vector2.right);

                if (Input.touches[0].position.y > lastPosition.y)
                {
                    if (angle >= 0 && angle < 45)
                    {
                        Swiped(SwipeDirection.Left);
                    }
                    else if (angle >= 45 && angle < 135)
                    {
                        Swiped(SwipeDirection.Up);
                    }
                    else if (angle >= 135 && angle <= 180)
                    {
                        Swiped(SwipeDirection.Right);
                    }
                }
                else
                {
                    // Downward drags between 45 and 67.5 degrees match no branch and fire nothing,
                    // leaving the touch armed for later moves.
                    if (angle >= 0 && angle < 45)
                    {
                        Swiped(SwipeDirection.Left);
                    }
                    else if (angle >= 67.5f && angle < 135)
                    {
                        Swiped(SwipeDirection.Down);
                    }
                    else if (angle >= 135 && angle <= 180)
                    {
                        Swiped(SwipeDirection.Right);
                    }
                }
            }
        }        
        else if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
        {
            // Lifting the finger, or a cancelled touch, lets the next Began record a new start point
            // and fire again.
            swiping = false;
            eventSent = false;
        }
    }

    void Swiped(SwipeDirection swipedDirection)
    {
        eventSent = true;
        print(swipedDirection);

        if (swipedDirection == SwipeDirection.Up)
        {
            PlayerScript.instance.UpSwiped();
        }
        else if (swipedDirection == SwipeDirection.Right)
        {
            PlayerScript.instance.RightSwiped();              
        }
        else if (swipedDirection == SwipeDirection.Left)
        {
            PlayerScript.instance.LeftSwiped();
        }
        else if (swipedDirection == SwipeDirection.Down)
        {
            PlayerScript.instance.DownSwiped();
        }
    }
}
