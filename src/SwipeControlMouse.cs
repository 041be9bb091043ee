/*
 * Mouse counterpart of the touch swipe reader. It records the cursor on button press, and on
 * release turns the drag into one lane, jump or slam command for PlayerScript. Presses and
 * releases are ignored outside Playing.
 */
using UnityEngine;

public class SwipeControlMouse : MonoBehaviour {

    float touchEndingTime;
    Vector2 touchStartingPos;
    Vector2 touchEndingPos;
    public float maxTimeToConsiderSwipe=1;
    public float minDistanceToConsiderSwipe=0.5f;
  
	
    void Start()
    {
        // Starts the game at once, with no state check and no input.
        GameManager.instance.StartGame();
    }

    void Update()
    {
       
        if (Input.GetMouseButtonDown(0))
        {
            MouseDown();
        }
        else if (Input.GetMouseButtonUp(0))
        {
            MouseUp();
        }

    }

    void MouseDown()
    {

        if (GameManager.gameState != GameManager.GameState.Playing)
        {
            return;
        }

        touchStartingPos = Input.mousePosition;
    }

    void MouseUp()
    {

        if (GameManager.gameState != GameManager.GameState.Playing)
        {
            return;
        }


        touchEndingPos = Input.mousePosition;

        float distance = Vector2.Distance(touchStartingPos, touchEndingPos);

        // Drags shorter than 10 pixels count as clicks and do nothing.
        if (distance < 10)
        {
            return;
        }
        Vector2 v = touchEndingPos - touchStartingPos;
        // The angle is measured from straight left; a drag from (200,300) to (120,310) gives about
        // 7 degrees, which is Left.
        float angle = Vector2.Angle(v, -Vector2.right);

        if (touchEndingPos.y > touchStartingPos.y)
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
            // As in the touch reader, downward drags between 45 and 67.5 degrees fire no command.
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

    void Swiped(SwipeDirection swipedDirection)
    {
        // Unlike the touch reader, this keeps no once-per-gesture flag, since each release is a
        // single event.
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
