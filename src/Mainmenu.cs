/*
 * Main menu actions that show or hide two panels assigned in the Inspector and open links. One
 * panel offers level selection, the other is an exit prompt whose confirm calls Application.Quit
 * and whose cancel hides it again, and the link actions open the Android URL strings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Mainmenu : MonoBehaviour
{
  public GameObject exitpanel;
    public string moreGames_android, rateUs_android;
    public string moreGames_iOS, rateUs_iOS;
    public GameObject levelSelectionPanel;
   
    void Awake()
    {
        
    }
    void Start()
    {
        
    }

    public void PLaymenu()
    {
        levelSelectionPanel.SetActive(true) ;   
        CallAndroidUtil.GetInstance.CallAndroid("chaping");
    }

    public void Moregames()
    {
        Application.OpenURL(moreGames_android);
    }

    public void RateUs()
    {
        Application.OpenURL(rateUs_android);
    }
    public void Exitgame()
    {
        exitpanel.SetActive(true);
    }
    public void Yes()
    {
        Application.Quit();
    }
    public void No()
    {
        exitpanel.SetActive(false);
    }
}
