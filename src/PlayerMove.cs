/*
 * Each frame, replaces the rigidbody's velocity with the Horizontal and Vertical axes scaled by
 * speed, overriding any physics-driven motion.
 */
using UnityEngine;


public class PlayerMove : MonoBehaviour
{
    public float speed = 1f;
    private Rigidbody2D player;
    private Vector2 v = new Vector2(0, 0);

    void Start()
    {
        player = GetComponent<Rigidbody2D>();
    }

    
    void Update()
    {
        v.x = Input.GetAxis("Horizontal") * speed;
        v.y = Input.GetAxis("Vertical") * speed;

        player.velocity = v;
    }
}
