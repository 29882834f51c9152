/*
 * Runs one round of a copy-the-dance game: the AI shows four moves, the player repeats them, and
 * the result picks the next scene. Start finds the AI and the player by tag and launches two
 * coroutines. AIDance records the AI sequence in input1 to input4 and checks it against
 * PlayerScript.playerInputs, while TimingTing shrinks the timer bar once a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public AICode aiCode;
    private GameObject AI;
    public RectTransform rectTransform;
    public float Timer;
    private GameObject player;
    private PlayerScript playerScript;
    public int input1, input2, input3, input4;
    public GameObject CopyText, Mask;
    [SerializeField] AudioSource audiodata;
    public GameObject WinText, LoseText;
    public int GameLevel;
    // Start is called before the first frame update
    void Start()
    {
        AI = GameObject.FindWithTag("AI");
        aiCode = AI.GetComponent<AICode>();

        player = GameObject.FindWithTag("Player");
        playerScript = player.GetComponent<PlayerScript>();

        // Both coroutines start before GameLevel is set below. AIDance reads GameLevel only after
        // its first one-second wait, by which time Start has finished.
        StartCoroutine(AIDance());
        StartCoroutine(TimingTing());

        Timer = 0.4f;

        // Scene names map to levels 1 to 3. Any other name leaves GameLevel at its field value,
        // and then AIDance adds no gaps between moves.
        if (SceneManager.GetActiveScene().name == "Gameplay1")
        {
            GameLevel = 1;
        }
        if (SceneManager.GetActiveScene().name == "Gameplay2")
        {
            GameLevel = 2;
        }
        if (SceneManager.GetActiveScene().name == "Gameplay3")
        {
            GameLevel = 3;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator AIDance()
    {
        yield return new WaitForSeconds(1);
            Destroy(CopyText, 0);

            aiCode.InputSelect();
            input1 = aiCode.currentInput;
            if (GameLevel == 1)
            {
            yield return new WaitForSeconds(0.4f);
            }
            if (GameLevel == 2)
            {
            // Level 2 draws a new gap between 0.2 and 0.5 seconds for each move, so its rhythm
            // changes from round to round.
            yield return new WaitForSeconds(Random.Range(0.2f, 0.5f));
            }
            if (GameLevel == 3)
            {
            yield return new WaitForSeconds(0.2f);
            }

            aiCode.InputSelect();
            input2 = aiCode.currentInput;
            if (GameLevel == 1)
            {
            yield return new WaitForSeconds(0.4f);
            }
            if (GameLevel == 2)
            {
            yield return new WaitForSeconds(Random.Range(0.2f, 0.5f));
            }
            if (GameLevel == 3)
            {
            yield return new WaitForSeconds(0.2f);
            }

            aiCode.InputSelect();
            input3 = aiCode.currentInput;
            if (GameLevel == 1)
            {
            yield return new WaitForSeconds(0.4f);
            }
            if (GameLevel == 2)
            {
            yield return new WaitForSeconds(Random.Range(0.2f, 0.5f));
            }
            if (GameLevel == 3)
            {
            yield return new WaitForSeconds(0.2f);
            }

            aiCode.InputSelect();
            input4 = aiCode.currentInput;

            // Copy window: Timer * 10 is about the seconds the timer bar has left, so the verdict
            // comes as the bar runs out.
            yield return new WaitForSeconds(Timer * 10);
            if (playerScript.playerInputs.Count == 4)
            {
                // The player must have entered exactly four moves, in the same order as the AI.
                if (playerScript.playerInputs[0] == input1 && playerScript.playerInputs[1] == input2 && playerScript.playerInputs[2] == input3 && playerScript.playerInputs[3] == input4)
                {
                    Debug.Log("YES");
                    audiodata.Play();
                    WinText.SetActive(true);
                }
                else
                {
                    Debug.Log("NO");
                    Mask.SetActive(true);
                    LoseText.SetActive(true);
                // On a loss, scene 0 loads after 3 seconds, before the 5-second wait below ends,
                // so the level advance only takes effect on a win.
                Invoke("EmergencyExit", 3f);
                }
            }
            else
            {
                Mask.SetActive(true);
                LoseText.SetActive(true);
            Invoke("EmergencyExit", 3f);
        }

        yield return new WaitForSeconds(5);
        // The build index moves on: level 1 goes to 2, level 2 goes to 3, and level 3 goes back to
        // scene 0.
        if (GameLevel == 1)
        {
            SceneManager.LoadScene(2);
        }
        if (GameLevel == 2)
        {
            SceneManager.LoadScene(3);
        }
        if (GameLevel == 3)
        {
            SceneManager.LoadScene(0);
        }
    }

    IEnumerator TimingTing()
    {
        Debug.Log("New Loop");
        // Bar width is Timer / 0.4, so 0.4 fills it and each 0.1 step removes a quarter; for
        // example, 0.2 gives half width.
        rectTransform.localScale = new Vector2(1 * Timer / 0.4f, rectTransform.localScale.y);
        yield return new WaitForSeconds(1);

        Timer -= 0.1f;
        // The coroutine restarts itself each second until Timer falls to -1 or below.
        if (Timer > -1)
        {
            StartCoroutine(TimingTing());
        }
    }

    public void EmergencyExit()
    {
        SceneManager.LoadScene(0);
    }
}
