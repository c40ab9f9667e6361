/*
 * Runs the in-game scene around the level and car chosen in the menu. On enable it activates the
 * level object and car that MenuUserInterface's static Level and CarSelected select. Start then
 * sets the lives labels and the three fail-panel buttons from MenuUserInterface.Currentlives, and
 * may move the player to a saved checkpoint. UI buttons go through GuiControl by name, which
 * changes time scale, panels, lives and static flags. Static fields outlive a scene reload, so
 * continue, retry and next pass state such as the checkpoint flag and lives into the next Start;
 * Obstacles opens the fail and complete panels held here.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GameDesign : MonoBehaviour
{
    public  List<GameObject> LevelsToEnable;
    public GameObject[] ObjEnableDisable;
    public List<GameObject> CarsToEnable;
    public GameObject HUD;
    public GameObject GamePausePanel;
    public GameObject GameCompletePanel;
    public GameObject GameFailPanel;
    public GameObject tutorial;
    public GameObject Race;
    public GameObject Reverse;
    public GameObject DGear;
    public GameObject RGear;

    private bool isReverse;
    static private GameDesign instance = null;
    private bool isGamePause;
    public GameObject loading;
    /// <summary>
    /// Set by the next button; MenuUserInterface reads it on Start, and its back button clears it.
    /// </summary>
    static public bool isnext =false;
    public static bool isReward2 = false;
    public static bool isRewardShown = false;
    public GameObject[] ContAndrewardVideoButton;
    public static int livesTemp;
    public Text[] lives;
    public static bool isRestart;

    public GameObject Player;
    /// <summary>
    /// Static so it survives the scene reload done by continue, after which Start moves the player
    /// to CheckPointsx/y/z; retry, next and home clear it.
    /// </summary>
    public static bool isCheckPointCollected;

    public static float CheckPointsz;
    public static float CheckPointsy;
    public static float CheckPointsx;
    public static float CheckPointsss;
    public Vector3 gg;


    /// <summary>
    /// Lazily finds the scene's GameDesign and caches it; a destroyed cached object compares equal
    /// to null under Unity's operator, so after a scene reload the next access searches again.
    /// </summary>
    static public GameDesign Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameDesign>();

            }

            return instance;
        }
    }

     void OnEnable()
    {
      isRestart = false;

        // Level 1 shows the tutorial; the camera button hides it again.
        if (MenuUserInterface.Level == 1)
        {
            tutorial.SetActive(true);
        }
        isReverse = false;
        // The music key stores 0 for on and 1 for off, and a missing key reads as 0, so audio
        // plays by default.
        if (PlayerPrefs.GetInt("music") == 0)
        {
            AudioListener.pause = false;
        }
        else
        {
            AudioListener.pause = true;
        }
        // The menu keeps CarSelected from 1 to 6, so index CarSelected - 1 picks the matching list
        // entry; a value of 0 enables no car.
        if (MenuUserInterface.CarSelected != 0)
        {
            CarsToEnable[MenuUserInterface.CarSelected - 1].SetActive(true);
        }
        // timeScale is global and survives scene loads, so it is set back to 1 here in case the
        // scene was left paused.
        Time.timeScale = 1f;

        // Level is 1-based, so level 1 enables element 0.
        LevelsToEnable[MenuUserInterface.Level-1].SetActive(true);
        // Levels 16 and above use the second and third objects in ObjEnableDisable instead of the
        // first.
        if(MenuUserInterface.Level > 15)
        {
            ObjEnableDisable[0].SetActive(false);
            ObjEnableDisable[1].SetActive(true);
            ObjEnableDisable[2].SetActive(true);

        }
        else
        {
            ObjEnableDisable[0].SetActive(true);
            ObjEnableDisable[1].SetActive(false);
            ObjEnableDisable[2].SetActive(false);
        }

    }



       // Use this for initialization
    void Start()
    {
       AdsManager.Instance.HideBanner();
       
        isRewardShown = false;
       
        // Clamping with a minimum of 0 makes a negative count show as 0; a count of 2 shows as 2.
        lives[0].text = Mathf.Clamp(MenuUserInterface.Currentlives, 0, MenuUserInterface.Currentlives).ToString();
        lives[1].text = "x " + Mathf.Clamp(MenuUserInterface.Currentlives,1, MenuUserInterface.Currentlives);
        
        // The stored count is overwritten only by a value from 0 up to itself, so this can lower
        // the saved lives but never raise them: with 3 saved and 2 current it saves 2.
        if (MenuUserInterface.Currentlives >= 0 && MenuUserInterface.Currentlives <= PlayerPrefs.GetInt("lives"))
        {
            PlayerPrefs.SetInt("lives", MenuUserInterface.Currentlives);
        }
        // Exactly one of the three buttons is shown: element 0 while lives remain, element 1 at
        // zero, element 2 once the count is negative.
        if (MenuUserInterface.Currentlives == 0)
        {
            ContAndrewardVideoButton[0].SetActive(false);
            ContAndrewardVideoButton[1].SetActive(true);
            ContAndrewardVideoButton[2].SetActive(false);


        }
        else if(MenuUserInterface.Currentlives < 0)
        {
            ContAndrewardVideoButton[0].SetActive(false);
            ContAndrewardVideoButton[1].SetActive(false);
            ContAndrewardVideoButton[2].SetActive(true);

        }
        else
        {
            ContAndrewardVideoButton[0].SetActive(true);
            ContAndrewardVideoButton[1].SetActive(false);
            ContAndrewardVideoButton[2].SetActive(false);
        }

        isnext = false;
        isGamePause = false;
        // The player is found by tag on each Start; the checkpoint coordinates are static, so a
        // reload through continue puts the player back at the last saved point.
        Player = GameObject.FindGameObjectWithTag("Ourplayer");
            if (isCheckPointCollected)
        {
            Player.transform.position = new Vector3(CheckPointsx, CheckPointsy, CheckPointsz);
            print(""+ Player.name);
        }
        print("" + CheckPointsz);
    }
   
    // Update is called once per frame
    void Update()
    {

        // Escape only flips the flag, and not after the level is complete; panels and time scale
        // change only through the pause and resume buttons.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!Obstacles.isgameComplete)
            {
                isGamePause = !isGamePause;
            }
        }
    }

    /// <summary>
    /// Dispatches on the button name; each branch is a separate check, and an unknown name does
    /// nothing.
    /// </summary>
    public void GuiControl(string buttonName)
    {
        if (buttonName == "next")
        {
            Time.timeScale = 1f;
            // Clearing the checkpoint keeps the next level from starting at this level's saved
            // position; isnext tells the menu to open the levels panel on its Start.
            isCheckPointCollected = false;
            isnext = true;
            MenuUserInterface.Level++;

            loading.SetActive(true);
        }
        if (buttonName == "resume")
        {
            HUD.SetActive(true);
                    GamePausePanel.SetActive(false);
                 isGamePause = false;
                 Time.timeScale = 1f;
             }
        if (buttonName == "pause")
        {
            HUD.SetActive(false);
          
                 GamePausePanel.SetActive(true);
                 AdsManager.Instance.ShowUnityHeyzappStartapp();
                 // Time scale 0 freezes physics, scaled timing and Invoke delays until resume sets
                 // it back to 1.
                 Time.timeScale = 0f;

            GamePausePanel.SetActive(true);
            HUD.SetActive(false);
        }
        if (buttonName == "retry")
        {
            // Retry starts over with a fresh count of 2 lives and no checkpoint, and turns
            // showFailAd back on so Obstacles.levelFail shows its ad again on the next fail.
            isRestart = true;
            MenuUserInterface.Currentlives = 2;
                Time.timeScale = 1f;

            loading.SetActive(true);
            Obstacles.showFailAd = true;
            isCheckPointCollected = false;
        }
        if (buttonName == "home")
        {
            // Time scale goes back to 1 first, because it would otherwise stay at 0 after leaving
            // from the pause panel.
            Time.timeScale = 1f;
            SceneManager.LoadSceneAsync("splash");
            isCheckPointCollected = false;
        }
        if (buttonName == "camera")
        {
            tutorial.SetActive(false);
        }
        if (buttonName == "gear")
        {
            // isReverse starts false on each enable, so the first press shows RGear and Reverse.
            isReverse = !isReverse;
            if (isReverse)
            {
                DGear.SetActive(false);
                RGear.SetActive(true);
                Race.SetActive(false);
                Reverse.SetActive(true);
            }
            else
            {
                RGear.SetActive(false);
                DGear.SetActive(true);
                Reverse.SetActive(false);
                Race.SetActive(true);
            }
        }
       
         if (buttonName == "continue")
        {
            // Continue spends one life but keeps the checkpoint flag, then reloads the scene after
            // 5 seconds of scaled time through iscontinue.
            MenuUserInterface.Currentlives-=1;
            loading.SetActive(true);
            Obstacles.showFailAd = true;
            
            Invoke("iscontinue", 5f);
        }
       
        if (buttonName == "watchvideo")
        {
            AdsManager.Instance.ShowRewardedUnityStartappAdmob();
           
        } 
        if(buttonName == "close")
        {
            GameFailPanel.transform.GetChild(1).gameObject.SetActive(false);
        }

    }
    public void iscontinue()
    {
        // Reloads the active scene by its build index; statics such as lives and the checkpoint
        // carry over into the new scene.
        Application.LoadLevel(Application.loadedLevel);
    }
    /// <summary>
    /// Grants one life and shows element 0, the same button Start shows when lives are above zero;
    /// from 0 lives this gives 1.
    /// </summary>
    public void reward()
    {
      
        ContAndrewardVideoButton[0].SetActive(true);
        ContAndrewardVideoButton[1].SetActive(false);
        ContAndrewardVideoButton[2].SetActive(false);
        MenuUserInterface.Currentlives += 1;

    }
    public void rewardFail()
    {
       

    }
    /// <summary>
    /// Sets lives to 5 and saves them, so after the reload Start's check (5 is between 0 and 5)
    /// keeps the stored value at 5.
    /// </summary>
    public  void InappReward()
    {
        MenuUserInterface.Currentlives = 5;
      
        PlayerPrefs.SetInt("lives", MenuUserInterface.Currentlives);
        lives[0].text = MenuUserInterface.Currentlives.ToString();
        lives[1].text = "X " + MenuUserInterface.Currentlives;
        Application.LoadLevel(Application.loadedLevel);
        

    }
}
