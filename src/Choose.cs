/*
 * Runs keyboard navigation over a 4-by-2 grid of child UI buttons. The selected cell is tracked by
 * r (row) and l (column), and it is shown by giving its label the choose colour while every other
 * label keeps the normal colour. Each arrow-key press moves the highlight one cell and stops at
 * the grid edges. Z fires the highlighted button's click listeners. Every frame a scrollbar is set
 * according to the selected row.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class Choose : MonoBehaviour
{
    /// <summary>
    /// Start fills this grid in row-major order from the child buttons, so at least eight children
    /// are needed, and the third found lands at [1,0].
    /// </summary>
    private Button[,] buttons = new Button[4, 2];
    /// <summary>
    /// The starting row set in the inspector must be 0–3, and the starting column below must be
    /// 0–1, because Start indexes the grid with them directly.
    /// </summary>
    public int r;

    public int l;

    private Button theButton;
    public Color normalColor;
    public Color chooseColor;
    public Scrollbar bar;

    void Start()
    {
         Button[] tempButtons = GetComponentsInChildren<Button>();
         int count = 0;
         for (int i = 0; i < buttons.GetLength(0); i++)
         {
             for (int j = 0; j < buttons.GetLength(1); j++)
             {
                 buttons[i, j] = tempButtons[count];
                 count++;
             }
         }
         // These overwrite whatever colours were assigned in the inspector.
         normalColor = Color.cyan;
         chooseColor = Color.blue;
         theButton = buttons[r, l];
         theButton.GetComponentInChildren<Text>().color = chooseColor;
    }

     void Update()
    {
        // Horizontal is tested first, so a vertical press in the same frame is ignored.
        if (Input.GetButtonDown("Horizontal"))
        {
             float h = Input.GetAxis("Horizontal");
             if (h > 0 && l == 0)
             {
                  theButton.GetComponentInChildren<Text>().color = normalColor;
                  l++;
                  theButton = buttons[r, l];
                  theButton.GetComponentInChildren<Text>().color = chooseColor;
             }
             else if (h < 0 && l >0)
             {
                  theButton.GetComponentInChildren<Text>().color = normalColor;
                  l--;
                  theButton = buttons[r, l];
                  theButton.GetComponentInChildren<Text>().color = chooseColor;
             }
         }
         else if (Input.GetButtonDown("Vertical"))
         {
             float v = Input.GetAxis("Vertical");
             // Down gives a negative axis and raises r, which is capped at the last row (3).
             if (v < 0 && r < buttons.GetLength(0) - 1)
             {
                  theButton.GetComponentInChildren<Text>().color = normalColor;
                  r++;
                  theButton = buttons[r, l];
                  theButton.GetComponentInChildren<Text>().color = chooseColor;
             }
             else if (v > 0 && r > 0)
             {
                  theButton.GetComponentInChildren<Text>().color = normalColor;
                  r--;
                  theButton = buttons[r, l];
                  theButton.GetComponentInChildren<Text>().color = chooseColor;
             }
         }

         if (Input.GetButtonDown("Z"))
         {
             PressZ();
         }
         // Rows 0–1 set the bar to 1 and rows 2–3 set it to 0, every frame.
         if (r <= 1)
         {
             bar.value = 1;
         }
         else
         {
             bar.value = 0;
         }
    }

    void PressZ()
    {
        theButton.onClick.Invoke();
    }
}
