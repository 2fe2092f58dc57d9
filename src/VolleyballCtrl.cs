/*
 * Drives a volleyball rally for a player who is teleported through three touch positions. The
 * player's touch launches the ball along that position's vector scaled by a power value, which
 * comes from a marker moved with X and Z. The enemy's trigger returns the ball and resets the
 * rotation to position 1. Win and Lose triggers add a point in PlayerPrefs and reload the "battle"
 * scene, and Start reads the stored scores back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class VolleyballCtrl : MonoBehaviour
{
    public Vector2 enemyAngle ;
    /// <summary>
    /// The three touch vectors are multiplied by power when used.
    /// </summary>
    public Vector2 no1Angle;
    public Vector2 no2Angle ;
    public Vector2 no3Angle ;
    public float power;
    private Rigidbody2D volleyball;

    public GameObject no1;
    public GameObject no2;
    public GameObject no3;
    public SpriteRenderer no1Renderer;
    public SpriteRenderer no2Renderer;
    public SpriteRenderer no3Renderer;
    public SpriteRenderer arrow1;
    public SpriteRenderer arrow2;
    public SpriteRenderer arrow3;

    public Transform playerTransform;
    public PlayerMove playerMove;

    public Transform powerTransform;
    private Vector2 powerMin;
    public float powerMax;
    public float powerSpeed = 1;

    public Text playerScore;
    public Text enemyScore;
    private int playerS;
    private int enemyS;

    /// <summary>
    /// The next touch to play (1–3), cycling back to 1 after the third.
    /// </summary>
    private int number = 1;

     void Start()
    {
        volleyball = GetComponent<Rigidbody2D>();
        // GetInt yields 0 for a missing key, so a first run starts at 0–0.
        playerS = PlayerPrefs.GetInt("pS");
        enemyS = PlayerPrefs.GetInt("eS");
        playerScore.text = playerS.ToString();
        enemyScore.text = enemyS.ToString();
    }
    void Update()
    {
        if (Input.GetButton("X"))
        {
            // The marker moves powerSpeed per frame, so its rate depends on frame rate, and
            // holding both keys cancels out.
            powerTransform.position = new Vector3(powerTransform.position.x + powerSpeed, powerTransform.position.y, 0);
        }
        if (Input.GetButton("Z"))
        {
            powerTransform.position = new Vector3(powerTransform.position.x - powerSpeed, powerTransform.position.y, 0);
        }
        // Power peaks at x = 0: with powerMax 10 and x = -3, power is 7. It is not clamped and
        // goes negative once |x| exceeds powerMax.
        power = powerMax - Mathf.Abs(powerTransform.position.x);



        if (Input.GetKeyDown(KeyCode.R))
        {
            PlayerPrefs.SetInt("pS", 0);
            PlayerPrefs.SetInt("eS", 0);
            // R clears both stored scores before the reload.
            SceneManager.LoadScene("battle");

        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {

        // Logs each trigger entry.
        print("Tri");

        if (other.name == "Enemy")
        {
            print("OK");
            // The enemy return uses a fixed velocity, unaffected by power, and sends the player
            // back to position 1, which receives the next touch.
            volleyball.velocity = enemyAngle;
            playerTransform.position = no1.transform.position;
            number = 1;
           
                playerMove.enabled = true;
            
       
            // Positions 2 and 3 are shown, and position 1 is hidden because the player now stands
            // there.
            no2Renderer.enabled = true;
            arrow2.enabled = true;

            no3Renderer.enabled = true;
            arrow3.enabled = true;

            no1Renderer.enabled = false;
            arrow1.enabled = false;
        }
        if (other.name == "Win")
        {
            // The score is saved to PlayerPrefs before the reload, which is what carries it into
            // the new scene.
            playerS = PlayerPrefs.GetInt("pS");
            playerS += 1;
            playerScore.text = playerS.ToString();
            PlayerPrefs.SetInt("pS", playerS);
            SceneManager.LoadScene("battle");
        }
        if (other.name == "Lose")
        {
            enemyS = PlayerPrefs.GetInt("eS");
            enemyS += 1;
            enemyScore.text = enemyS.ToString();
            PlayerPrefs.SetInt("eS", enemyS);
            SceneManager.LoadScene("battle");
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Each touch launches the ball, moves the current marker to the player's x while keeping
        // its y, shows it, then teleports the player to the next position and hides that one. For
        // example, with number 2 the velocity becomes no2Angle × power, the player goes to no3 and
        // number becomes 3.
        if (collision.gameObject.name == "Player")
        {
            if (number == 1)
            {
                no1Renderer.enabled = true;
                arrow1.enabled = true;
                volleyball.velocity = no1Angle * power;
                no1.transform.position = new Vector2(playerTransform.position.x, no1.transform.position.y);
                playerTransform.position = no2.transform.position;
                number++;
                no2Renderer.enabled = false;
                arrow2.enabled = false;
            }
            else if (number == 2)
            {
                no2Renderer.enabled = true;
                arrow2.enabled = true;
                volleyball.velocity = no2Angle * power;
                no2.transform.position = new Vector2(playerTransform.position.x, no2.transform.position.y);
                playerTransform.position = no3.transform.position;
                number++;
                no3Renderer.enabled = false;
                arrow3.enabled = false;
            }
            else if (number == 3)
            {
                no3Renderer.enabled = true;
                arrow3.enabled = true;
                volleyball.velocity = no3Angle * power;
                no3.transform.position = new Vector2(playerTransform.position.x, no3.transform.position.y);
                // The third touch returns the player to position 1.
                playerTransform.position = no1.transform.position;
                number = 1;
                no1Renderer.enabled = false;
                arrow1.enabled = false;
            }

        }
    }
}
