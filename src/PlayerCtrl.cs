/*
 * Moves a 2D rigidbody while the left mouse button is held and jumps on release. Horizontal input
 * is applied only during the first second of a hold, and the speed is clamped to ±maxSpeed.
 * Releasing after an upward drag jumps if the body has touched ground.
 */
using UnityEngine;

public class PlayerCtrl : MonoBehaviour
{
    public int speed = 10;
    public int jump = 30;
    public int maxSpeed = 20;
    private Rigidbody2D body;
    public Vector2 vec;

    private float mouseTimer;
    private Vector2 startPoint;
    private Vector2 endPoint;
    private Vector2 goingUp;
    /// <summary>
    /// Set while touching a "Ground"-tagged collider, and cleared on any release that happens while
    /// it is set.
    /// </summary>
    public bool canJump;

    void Awake()
    {
        body = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        Move();

    }

    void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            canJump = true;
        }
    }

    void Move()
    {
        if (Input.GetMouseButtonDown(0))
        {
            startPoint = Input.mousePosition;
            // Unscaled time keeps the one-second input window independent of timeScale.
            mouseTimer = Time.unscaledTime;
        }

        if (Input.GetMouseButton(0))
        {
            vec = body.velocity;
            if (Time.unscaledTime - mouseTimer <= 1f)
            {
                // Reversing direction zeroes x first: with vec.x 5, axis -1 and speed 10, x
                // becomes 0 and then -10.
                if (Input.GetAxis("水平移动") * vec.x < 0)
                {
                    vec.x = 0;
                }
                vec.x += Input.GetAxis("水平移动") * speed;
            }

            if (vec.x >= maxSpeed)
            {
                vec.x = maxSpeed;
            }

            if (vec.x <= -maxSpeed)
            {
                vec.x = -maxSpeed;
            }

            body.velocity = vec;
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (canJump)
            {
                vec = body.velocity;

                endPoint = Input.mousePosition;
                goingUp = endPoint - startPoint;
                // A drag of (-50, 20) passes both tests and jumps, while (50, 20) does not.
                if (goingUp.y > goingUp.x)
                {
                    if (goingUp.y > 0)
                    {
                        vec.y = jump;
                    }
                }
                body.velocity = vec;
                canJump = false;
            }
        }
    }
  
}
