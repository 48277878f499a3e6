/*
 * Drives a level-select screen from two PlayerPrefs integer keys. Start reads UnlockLevel and
 * enables each level button whose number that value has reached; level 1 has no button field here.
 * LevelSelection takes a level number, saves it under LevelNumber and ends by loading the scene at
 * build index 1, so the chosen number is still in PlayerPrefs after the scene change. The class
 * reads UnlockLevel but never writes it, and Start only ever sets buttons to interactable, never
 * back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LevelsManager : MonoBehaviour
{
    /// <summary>
    /// Start touches a field only once UnlockLevel reaches its number, and LevelSelection touches
    /// one only when UnlockLevel equals its number, so with UnlockLevel 3 only b2 and b3 are ever
    /// used.
    /// </summary>
    public Button b2, b3, b4, b5, b6, b7, b8, b9, b10;
    void Start()
    {

        // GetInt returns 0 when UnlockLevel was never saved, so on a fresh install no button here
        // is enabled. UnlockLevel 4 enables b2 to b4, and every later button keeps its scene setting.
        if (PlayerPrefs.GetInt("UnlockLevel") >= 2)
        {
            b2.interactable = true;
        }

        // Each test reads the key again instead of caching it, and the thresholds are cumulative:
        // a saved value of 10 or more passes all nine tests, while a value of 1 passes none.
        if (PlayerPrefs.GetInt("UnlockLevel") >= 3)
        {
            b3.interactable = true;
        }

        if (PlayerPrefs.GetInt("UnlockLevel") >= 4)
        {
            b4.interactable = true;
        }

        if (PlayerPrefs.GetInt("UnlockLevel") >= 5)
        {
            b5.interactable = true;
        }

        if (PlayerPrefs.GetInt("UnlockLevel") >= 6)
        {
            b6.interactable = true;
        }

        if (PlayerPrefs.GetInt("UnlockLevel") >= 7)
        {
            b7.interactable = true;
        }

        if (PlayerPrefs.GetInt("UnlockLevel") >= 8)
        {
            b8.interactable = true;
        }

        if (PlayerPrefs.GetInt("UnlockLevel") >= 9)
        {
            b9.interactable = true;
        }

        // Ten is the highest threshold, so a saved value above 10 enables nothing more than 10
        // does.
        if (PlayerPrefs.GetInt("UnlockLevel") >= 10)
        {
            b10.interactable = true;
        }
    }
    /// <summary>
    /// Update is empty, so button state is set once in Start and does not follow UnlockLevel
    /// changes made while this scene stays loaded.
    /// </summary>
    void Update()
    {
    }

    /// <summary>
    /// x is expected to be 1 to 10. Any other value matches no case, leaves LevelNumber at its
    /// earlier saved value, and still reaches the load at the end; for example, x = 0 writes
    /// nothing and loads build index 1.
    /// </summary>
    public void LevelSelection(int x)
    {
        // This call runs first for every x, including values no case handles.
        CallAndroidUtil.GetInstance.CallAndroid("chaping");
        switch (x)
        {
            // Level 1 only records its number: it has no unlock check and no button, and its scene
            // change comes from the load after the switch.
            case 1:
                PlayerPrefs.SetInt("LevelNumber", 1);
                break;
            case 2:
                PlayerPrefs.SetInt("LevelNumber", 2);
                // The load in this block runs only when the saved UnlockLevel equals the chosen
                // level exactly: with UnlockLevel 2 it runs, and with UnlockLevel 5 it is skipped,
                // so only the final load applies.
                if (PlayerPrefs.GetInt("LevelNumber") == 2 && (PlayerPrefs.GetInt("UnlockLevel") == 2))
                {
                    if (PlayerPrefs.GetInt("UnlockLevel") == 2)
                    {
                        // SceneManager.LoadScene completes on the next frame, so the button change
                        // below and the load after the switch still run in this frame.
                        SceneManager.LoadScene(1);
                        b2.interactable = true;
                    }
                    else
                    {
                        b2.interactable = false;
                    }
                }
                break;

            case 3:
                PlayerPrefs.SetInt("LevelNumber", 3);
                // Cases 3 to 10 repeat the case 2 pattern with their own number and button, so a
                // rule changed in one case has to be copied to the others to keep them consistent.
                if (PlayerPrefs.GetInt("LevelNumber") == 3 && (PlayerPrefs.GetInt("UnlockLevel") == 3))
                {
                    if (PlayerPrefs.GetInt("UnlockLevel") == 3)
                    {
                        SceneManager.LoadScene(1);
                        b3.interactable = true;
                    }
                    else
                    {
                        b3.interactable = false;
                    }
                }
                break;

            case 4:
                PlayerPrefs.SetInt("LevelNumber", 4);
                if (PlayerPrefs.GetInt("LevelNumber") == 4 && (PlayerPrefs.GetInt("UnlockLevel") == 4))
                {
                    if (PlayerPrefs.GetInt("UnlockLevel") == 4)
                    {
                        SceneManager.LoadScene(1);
                        b4.interactable = true;
                    }
                    else
                    {
                        b4.interactable = false;
                    }
                }
                break;

            case 5:
                PlayerPrefs.SetInt("LevelNumber", 5);
                if (PlayerPrefs.GetInt("LevelNumber") == 5 && (PlayerPrefs.GetInt("UnlockLevel") == 5))
                {
                    if (PlayerPrefs.GetInt("UnlockLevel") == 5)
                    {
                        SceneManager.LoadScene(1);
                        b5.interactable = true;
                    }
                    else
                    {
                        b5.interactable = false;
                    }
                }
                break;

            case 6:
                PlayerPrefs.SetInt("LevelNumber", 6);
                if (PlayerPrefs.GetInt("LevelNumber") == 6 && (PlayerPrefs.GetInt("UnlockLevel") == 6))
                {
                    if (PlayerPrefs.GetInt("UnlockLevel") == 6)
                    {
                        SceneManager.LoadScene(1);
                        b6.interactable = true;
                    }
                    else
                    {
                        b6.interactable = false;
                    }
                }
                break;

            case 7:
                PlayerPrefs.SetInt("LevelNumber", 7);
                if (PlayerPrefs.GetInt("LevelNumber") == 7 && (PlayerPrefs.GetInt("UnlockLevel") == 7))
                {
                    if (PlayerPrefs.GetInt("UnlockLevel") == 7)
                    {
                        SceneManager.LoadScene(1);
                        b7.interactable = true;
                    }
                    else
                    {
                        b7.interactable = false;
                    }
                }
                break;

            case 8:
                PlayerPrefs.SetInt("LevelNumber", 8);
                if (PlayerPrefs.GetInt("LevelNumber") == 8 && (PlayerPrefs.GetInt("UnlockLevel") == 8))
                {
                    if (PlayerPrefs.GetInt("UnlockLevel") == 8)
                    {
                        SceneManager.LoadScene(1);
                        b8.interactable = true;
                    }
                    else
                    {
                        b8.interactable = false;
                    }
                }
                break;

            case 9:
                PlayerPrefs.SetInt("LevelNumber", 9);
                if (PlayerPrefs.GetInt("LevelNumber") == 9 && (PlayerPrefs.GetInt("UnlockLevel") == 9))
                {
                    if (PlayerPrefs.GetInt("UnlockLevel") == 9)
                    {
                        SceneManager.LoadScene(1);
                        b9.interactable = true;
                    }
                    else
                    {
                        b9.interactable = false;
                    }
                }
                break;

            case 10:
                PlayerPrefs.SetInt("LevelNumber", 10);
                if (PlayerPrefs.GetInt("LevelNumber") == 10 && (PlayerPrefs.GetInt("UnlockLevel") == 10))
                {
                    if (PlayerPrefs.GetInt("UnlockLevel") == 10)
                    {
                        SceneManager.LoadScene(1);
                        b10.interactable = true;
                    }
                    else
                    {
                        b10.interactable = false;
                    }
                }
                break;
        }
        // Runs after every case, including unmatched x, so every call ends by requesting build
        // index 1; LevelNumber is saved before this, so the next scene can read it from
        // PlayerPrefs.
        Application.LoadLevel(1);
    }
}
