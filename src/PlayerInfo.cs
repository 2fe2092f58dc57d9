/*
 * Holds a Scrollbar reference; Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;


public class PlayerInfo : MonoBehaviour
{
    public Scrollbar bar;

    void Start()
    {
        
    }

    
    void Update()
    {
        
    }
}
