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
        // Multiplying by deltaTime makes the resulting velocity tiny and frame-rate dependent, so
        // speed must be set large.
        v.x = Input.GetAxis("Horizontal") * speed*Time.deltaTime;
        v.y = Input.GetAxis("Vertical") * speed*Time.deltaTime;

        player.velocity = v;
    }
}
