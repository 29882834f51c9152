/*
 * Picks the AI's next dance move code and sends it to the animator every frame; GameManager calls
 * InputSelect four times and reads currentInput after each call.
 */
using UnityEngine;

public class AICode : MonoBehaviour
{
    public int currentInput;
    public Animator anim;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        anim.SetInteger("CurrentInput", currentInput);
    }

    public void InputSelect()
    {
        // The int form of Random.Range leaves out its upper bound, so the roll is 1 to 3. A roll
        // equal to the current move is bumped up by one, so two moves in a row never match:
        // current 3 and roll 3 gives 4.
        int randomNum = Random.Range(1,4);

        if(currentInput != randomNum)
        {
            currentInput = randomNum;
            Debug.Log("3rd");
        }
        else if (currentInput != 4 && randomNum == currentInput)
        {
            currentInput = randomNum + 1;
            Debug.Log("1st");
        }
        else if (currentInput == 4 && randomNum == currentInput)
        {
            currentInput = 3;
            Debug.Log("2nd");
        }
    }
}
