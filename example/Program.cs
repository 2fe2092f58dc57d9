// The host's part that Unity plays: builds each scene, then runs a frame for each typed input line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Every object of the current scene, in creation order. Frame sends its messages, steps its bodies
/// and tries its touches in this order, and Find returns the first match in it. Load replaces the
/// whole list, so objects of an old scene get no further messages.
/// </summary>
public static class Program
{
    private static List<GameObject> objects;
    /// <summary>
    /// State picks its report by this name. Any name other than "menu" or "player" builds and
    /// reports the battle layout.
    /// </summary>
    private static string scene;
    /// <summary>
    /// Scene name passed to SceneManager.LoadScene during a frame. It waits here until the frame's
    /// updates, movement and touches are done, and only then does Load run.
    /// </summary>
    private static string next;

    public static void Main(string[] args)
    {
        Load(args.Length > 0 ? args[0] : "battle");
        // Each input line is one frame. The loop stops when ReadLine returns null at the end of
        // input.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(Frame(line));
        }
    }

    /// <summary>
    /// Sets the object's world x and leaves y and z at 0, even for a child; the parent does not
    /// offset it. Registering the object in objects is what makes it receive Awake, Start, Update
    /// and touch messages.
    /// </summary>
    private static GameObject Make(string name, float x = 0, Transform parent = null)
    {
        GameObject made = new GameObject(name, parent);
        made.transform.position = new Vector3(x, 0, 0);
        objects.Add(made);
        return made;
    }

    public static void Load(string name)
    {
        scene = name;
        objects = new List<GameObject>();
        // Set on every load, so LoadScene only records the name. The rebuild happens at the end of
        // Frame.
        SceneManager.host = s => next = s;
        if (name == "menu")
        {
            GameObject menu = Make("Menu");
            menu.AddComponent<Choose>().bar = Make("Scrollbar").AddComponent<Scrollbar>();
            // Button1 to Button8 are children of Menu, each with a Text child. Creation order is
            // the order GetComponentsInChildren returns them in State.
            for (int i = 1; i <= 8; i++)
            {
                GameObject button = Make("Button" + i, 0, menu.transform);
                // The lambda captures this iteration's button, so pressing prints "chosen Button6"
                // for the sixth. The tests read that text from the console.
                button.AddComponent<Button>().onClick.AddListener(() => Console.WriteLine("chosen " + button.name));
                Make("Text", 0, button.transform).AddComponent<Text>();
            }
        }
        else if (name == "player")
        {
            Make("Ground").tag = "Ground";
            GameObject player = Make("Player");
            player.AddComponent<Rigidbody2D>();
            player.AddComponent<PlayerCtrl>().speed = 15;
        }
        else
        {
            GameObject player = Make("Player", -6);
            player.AddComponent<Rigidbody2D>();
            GameObject ball = Make("Volleyball");
            ball.AddComponent<Rigidbody2D>();
            VolleyballCtrl ctrl = ball.AddComponent<VolleyballCtrl>();
            ctrl.playerMove = player.AddComponent<PlayerMove>();
            ctrl.playerMove.speed = 6;
            ctrl.playerTransform = player.transform;
            ctrl.no1 = Make("no1", -6);
            ctrl.no2 = Make("no2", -4);
            ctrl.no3 = Make("no3", -2);
            ctrl.no1Renderer = ctrl.no1.AddComponent<SpriteRenderer>();
            ctrl.no2Renderer = ctrl.no2.AddComponent<SpriteRenderer>();
            ctrl.no3Renderer = ctrl.no3.AddComponent<SpriteRenderer>();
            ctrl.arrow1 = Make("arrow1", -6).AddComponent<SpriteRenderer>();
            ctrl.arrow2 = Make("arrow2", -4).AddComponent<SpriteRenderer>();
            ctrl.arrow3 = Make("arrow3", -2).AddComponent<SpriteRenderer>();
            ctrl.powerTransform = Make("Power").transform;
            ctrl.playerScore = Make("PlayerScore").AddComponent<Text>();
            ctrl.enemyScore = Make("EnemyScore").AddComponent<Text>();
            // Only these three objects carry a trigger collider. Naming one in a line sends
            // OnTriggerEnter2D to all other objects instead of collision messages.
            foreach (string trigger in new[] { "Enemy", "Win", "Lose" })
            {
                Make(trigger).AddComponent<Collider2D>().isTrigger = true;
            }
            ctrl.enemyAngle = new Vector2(-3, 8);
            ctrl.no1Angle = new Vector2(0.1f, 1);
            ctrl.no2Angle = new Vector2(0.2f, 1);
            ctrl.no3Angle = new Vector2(1, 0.5f);
            ctrl.powerMax = 10;
        }
        // Every object gets Awake before any object gets Start.
        objects.ForEach(o => o.SendMessage("Awake"));
        objects.ForEach(o => o.SendMessage("Start"));
    }

    public static string Frame(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int mouse = Array.IndexOf(words, "mouse");
        // All words, including "mouse" and its two numbers, become held keys. Without "mouse" the
        // button counts as up and the position is kept, so the mouse axis reads 0. "mouse 10 0"
        // after "mouse 0 0" gives a delta of 10 in x.
        Input.SetFrame(words, mouse >= 0, mouse < 0 ? Input.mousePosition : new Vector3(float.Parse(words[mouse + 1]), float.Parse(words[mouse + 2]), 0));
        Time.deltaTime = 1f / 60;
        // Static, so it keeps counting across scene loads.
        Time.unscaledTime += Time.deltaTime;
        objects.ForEach(o => o.SendMessage("Update"));
        // Simple step after Update: position grows by velocity times 1/60. A velocity of (-6, 6)
        // moves a body from (-6, 0) to (-6.1, 0.1).
        foreach (Rigidbody2D body in objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
        {
            Vector3 p = body.transform.position;
            body.transform.position = new Vector3(p.x + body.velocity.x * Time.deltaTime, p.y + body.velocity.y * Time.deltaTime, p.z);
        }
        // A word equal to an object's name makes that object touched. ToList snapshots both lists
        // before messages go out.
        foreach (GameObject touched in objects.Where(o => words.Contains(o.name)).ToList())
        {
            Collider2D collider = touched.GetComponent<Collider2D>();
            Collision2D collision = new Collision2D { gameObject = touched };
            foreach (GameObject other in objects.Where(o => o != touched).ToList())
            {
                if (collider != null && collider.isTrigger)
                {
                    other.SendMessage("OnTriggerEnter2D", collider);
                }
                else
                {
                    // A non-trigger touch sends Enter and Stay in the same frame. Both carry the
                    // touched object as collision.gameObject.
                    other.SendMessage("OnCollisionEnter2D", collision);
                    other.SendMessage("OnCollisionStay2D", collision);
                }
            }
        }
        if (next != null)
        {
            Load(next);
            next = null;
        }
        // Built after any reload, so the report describes the new scene.
        return State();
    }

    private static string State()
    {
        if (scene == "menu")
        {
            Choose choose = Find<Choose>();
            Button[] buttons = choose.GetComponentsInChildren<Button>();
            // A button counts as highlighted when its first Text child has exactly
            // choose.chooseColor.
            var highlighted = buttons.Where(b => b.GetComponentInChildren<Text>().color == choose.chooseColor).Select(b => b.name);
            return $"r {choose.r} l {choose.l} bar {choose.bar.value} highlighted {string.Join(" ", highlighted)}";
        }
        if (scene == "player")
        {
            PlayerCtrl player = Find<PlayerCtrl>();
            return $"velocity {Show(player.GetComponent<Rigidbody2D>().velocity)} canJump {player.canJump}";
        }
        VolleyballCtrl ctrl = Find<VolleyballCtrl>();
        // Names of the enabled renderers, always listed in this fixed order.
        var shown = new[] { ctrl.no1Renderer, ctrl.arrow1, ctrl.no2Renderer, ctrl.arrow2, ctrl.no3Renderer, ctrl.arrow3 }.Where(r => r.enabled).Select(r => r.name);
        return $"power {ctrl.power} ball {Show(ctrl.GetComponent<Rigidbody2D>().velocity)} player {Show(ctrl.playerTransform.position)}"
            + $" score {ctrl.playerScore.text}:{ctrl.enemyScore.text} shown {string.Join(" ", shown)}";
    }

    /// <summary>
    /// First throws when no object carries a T.
    /// </summary>
    private static T Find<T>() => objects.Select(o => o.GetComponent<T>()).First(c => c != null);

    /// <summary>
    /// Up to two decimals with trailing zeros dropped, so 15 shows as "15" and -7.5 as "-7.5".
    /// </summary>
    private static string Show(Vector2 v) => $"({v.x:0.##}, {v.y:0.##})";
}
