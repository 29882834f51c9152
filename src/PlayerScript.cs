/*
 * Records up to four player moves from the WASD keys and shows the latest one on the animator;
 * GameManager compares playerInputs with the AI's sequence.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    public int CurrentInput;
    public List<int> playerInputs = new List<int>();
    public Animator anim;
    // Update is called once per frame
    void Update()
    {
        anim.SetInteger("CurrentInput", CurrentInput);

        // The codes are W 1, A 2, S 3 and D 4, the same numbers AICode uses. Pressing the move
        // just made is ignored, so consecutive entries never repeat.
        if (Input.GetKeyDown(KeyCode.W) && playerInputs.Count < 4 && CurrentInput != 1)
        {
            playerInputs.Add(1);
            CurrentInput = 1;
        }
        if (Input.GetKeyDown(KeyCode.S) && playerInputs.Count < 4 && CurrentInput != 3)
        {
            playerInputs.Add(3);
            CurrentInput = 3;
        }
        if (Input.GetKeyDown(KeyCode.A) && playerInputs.Count < 4 && CurrentInput != 2)
        {
            playerInputs.Add(2);
            CurrentInput = 2;
        }
        if (Input.GetKeyDown(KeyCode.D) && playerInputs.Count < 4 && CurrentInput != 4)
        {
            playerInputs.Add(4);
            CurrentInput = 4;
        }
    }
}
