/*
 * Moves the player with a CharacterController while the game is Playing. It drives forward at
 * GameManager's start speed, slides toward the x of lanePositions[currentLane], and applies jumps,
 * slams and gravity to the y velocity. Swipe handlers change the lane (0 to 2) or the vertical
 * velocity. A ground touch after a jump restores normal gravity and the run animation.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {

    public static PlayerScript instance;

    Transform myTransform;
    public GameObject[] playerChars;
    public GameObject[] magnetObject;
    public Animator shieldSFX;
    public ParticleSystem coinSFX, magnetSFX, coinDoublerSFX,destorySFX, deathSFX;
    public CharacterController controller;

    private float speed;
    public bool isGrounded;

    internal int previousLane;

    internal float baseHeight;
    internal int isJetPackActive;
    internal bool isRolling;
    internal int currentActiveChar;

    public float yPos;

    internal int currentLane = 1;
    internal float speedBoostDueToJetPack = 1;

    Vector3 moveDirection = Vector3.zero;
    float gravity;

    internal bool hasJumpedFromGround;

    bool jumpJustPressed;

    void Awake()
    {
        instance = this;

        myTransform = transform;

        // A missing "ActiveChar" key gives 0, the first character.
        currentActiveChar = PlayerPrefs.GetInt("ActiveChar");
        playerChars[currentActiveChar].SetActive(true);
    }

    // Use this for initialization
    void Start()
    {
        magnetObject[currentActiveChar].SetActive(false);
        previousLane = currentLane;
        gravity = GameManager.instance.gravity;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.gameState != GameManager.GameState.Playing)
        {
            return;
        }
        speed = GameManager.instance.playerStartSpeed;
        isGrounded = controller.isGrounded;

        if (controller.isGrounded)
        {
            baseHeight = myTransform.position.y;
        }

        // Velocity is rebuilt only on the ground; in the air the last horizontal velocity is kept.
        // jumpJustPressed stops this branch from overwriting the jump velocity in the frame after
        // UpSwiped.
        if (controller.isGrounded && !jumpJustPressed)
        {
        
            // isJetPackActive acts as a multiplier; 0 leaves no upward part, so on the ground the
            // vector is (0,0,1) before scaling by speed.
            moveDirection = new Vector3(0, isJetPackActive * 0.4f * (speedBoostDueToJetPack), 1 * (speedBoostDueToJetPack));
            
            moveDirection = myTransform.TransformDirection(moveDirection);
            moveDirection *= speed;
        }

        jumpJustPressed = false;

        moveDirection.y -= gravity * Time.deltaTime;
        // Gravity accumulates each frame, and the fall speed is capped at 80 units per second
        // downward.
        moveDirection.y = Mathf.Max(-80, moveDirection.y);

        yPos = moveDirection.y;

        controller.Move(moveDirection * Time.deltaTime);

        // The sideways slide moves the transform directly, outside the controller, at
        // playerLeftRightSpeed units per second.
        myTransform.position = Vector3.MoveTowards(myTransform.position, new Vector3(GameManager.instance.lanePositions[currentLane], myTransform.position.y, myTransform.position.z), GameManager.instance.playerLeftRightSpeed * Time.deltaTime);

        // Height is clamped between 0 and jetPackHeight.
        myTransform.position = new Vector3(myTransform.position.x, Mathf.Clamp(myTransform.position.y, 0, GameManager.instance.jetPackHeight), myTransform.position.z);

        if (hasJumpedFromGround && controller.isGrounded)
        {
            print("Has Touched Ground");
            hasJumpedFromGround = false;

            // After a slam, gravity is still 1000, so the run animation is skipped here;
            // DownSwiped has already played it.
            if (gravity == GameManager.instance.gravity)
            {

                PlayerAnimationController.instance.PlayRunAnimation();
            }
            gravity = GameManager.instance.gravity;
        }
    }

    internal void UpSwiped()
    {
        if (!controller.isGrounded)
        {
            return;
        }

        SoundFxManager.instance.PlayJumpSound();

        jumpJustPressed = true;
        moveDirection.y = GameManager.instance.jumpHeight;
        PlayerAnimationController.instance.PlayJumpAnimation();
        hasJumpedFromGround = true;
    }

    internal void DownSwiped()
    {

        SoundFxManager.instance.PlayJumpSound();

        if (!controller.isGrounded)
        {
            // Very high gravity pulls an airborne player straight down.
            gravity = 1000;
        }

        isRolling = true;
        PlayerAnimationController.instance.PlayRunAnimation();
    }

    internal void RightSwiped()
    {
        // Lanes run from 0 to 2; swipes past either edge are ignored.
        if (currentLane == 2)
        {
            return;
        }

        SoundFxManager.instance.PlayJumpSound();

        previousLane = currentLane;
        currentLane++;



        // isGrounded is the value from the last Update, so an airborne change of lane plays no
        // side-step animation.
        if (isGrounded)
        {
            PlayerAnimationController.instance.PlaySideR();
        }
    }

    internal void LeftSwiped()
    {
        if (currentLane == 0)
        {
            return;
        }


        SoundFxManager.instance.PlayJumpSound();

        previousLane = currentLane;
        currentLane--;

        if (isGrounded)
        {
            PlayerAnimationController.instance.PlaySideL();
        }
    }

   
}
