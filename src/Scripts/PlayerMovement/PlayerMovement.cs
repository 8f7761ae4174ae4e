/*
 * Drives the player bird: input actions trigger flaps and restarts, and the Rigidbody2D has no
 * gravity until the first flap. Speed is capped every frame, and any trigger contact raises the
 * static playerDied event and freezes time. Restart reloads the active scene only after a death
 * has been recorded.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class PlayerMovement : MonoBehaviour
{
    Rigidbody2D myBody;
    [SerializeField] private float jumpForce = 2f;
    Animator anim;
    string FLAPPING_ANIMATION = "Flapping";
    [SerializeField] float maxVelocity = 1f;
    SpriteRenderer sr;
    bool isPlayerDead;
    InputActions inputActions;

    public delegate void PlayerDied();
    public static event PlayerDied playerDied;

    void OnEnable()
    {
        // Time scale is global and stays at 0 after a death, even across a reload, so enabling the
        // player resets it.
        Resume();
    }

    void OnDisable()
    {
        inputActions.PlayerControls.Disable();
    }

    private void Awake()
    {
        myBody = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        isPlayerDead = false;

        inputActions = new InputActions();
        
        inputActions.PlayerControls.Jump.performed += Flap;
        inputActions.PlayerControls.Restart.performed += Restart;
        inputActions.PlayerControls.Enable();
        
    }

    void Start()
    {
        myBody.gravityScale = 0;
    }

    // Update is called once per frame
    void Update()
    {
        CapSpeed();

        CheckAnimation();
     
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("Player died");
        // isPlayerDead is set only when at least one listener is attached.
        if (playerDied != null)
        {
            isPlayerDead = true;
            playerDied();
        }
        Pause();
    }

    void Pause()
    {
        Time.timeScale = 0;
    }
    
    void Resume()
    {
        Time.timeScale = 1;
    }
    
    void CheckAnimation()
    {
        // This is the sign of the vertical velocity; at 0 the division yields NaN, the test fails
        // and the flag is kept.
        if (myBody.velocity.y / Mathf.Abs(myBody.velocity.y) <= 0)
        {
            anim.SetBool(FLAPPING_ANIMATION, false);
        }
    }
    
    void Flap(InputAction.CallbackContext context)
    {
        
        Debug.Log("Flapped");
        if (context.performed)
        {
            // The first flap turns gravity on; zeroing the velocity makes every flap give the same
            // lift.
            myBody.gravityScale = 0.3f;
            myBody.velocity = new Vector2(0, 0);
            myBody.AddForce(new Vector2(0, jumpForce), ForceMode2D.Impulse);
            anim.SetBool(FLAPPING_ANIMATION, true);    
        }
        
    }

    void Restart(InputAction.CallbackContext context)
    {
        if (isPlayerDead)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);  
        }
        //restarts scene
       
    }
    void CapSpeed()
    {
        if (myBody.velocity.magnitude > maxVelocity)
        {
            // For example, (0, 3) with maxVelocity 1 becomes (0, 1).
            myBody.velocity = Vector2.ClampMagnitude(myBody.velocity, maxVelocity); 
        }
        
    }
    
}
