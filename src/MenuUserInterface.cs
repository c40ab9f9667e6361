/*
 * Drives the main menu: panel navigation through Escape and named buttons, a car showroom whose
 * camera eases toward the selected car, level buttons unlocked from saved progress, and the music
 * setting. Its static Level, CarSelected and Currentlives are read by GameDesign in the game
 * scene. GameDesign.isnext makes Start and the back button reopen the level flow after a finished
 * level. Saved progress lives in PlayerPrefs under "levels" and "lives", which Obstacles and
 * GameDesign also write. Every frame Update compares the selected car with the saved level count
 * to choose between the Play and Lock objects.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;


public class MenuUserInterface : MonoBehaviour
{
    public List<Button> LevelsToiteract;
    public GameObject MainAd;
    public GameObject MenuPanel;
    public GameObject ShowRoom;
    public GameObject ShowroomPanel;
    public GameObject LevelsPanel;
    public GameObject ExitPanel;
    public GameObject Play;
    public GameObject Lock;
    public Text LevelNeededTounlock;
    public Animator mainMenu;
    public GameObject cam;
    public GameObject car1;
    public GameObject car2;
    public GameObject car3;
    public GameObject car4;
    public GameObject car5;
    public GameObject car6;
    public GameObject MusicOn;
    public GameObject MusicOff;
    bool IsmusicOn;
    public GameObject Loading;
    public static bool isrewardCoins = false;
    /// <summary>
    /// Reset to 2 on every menu Start; GameDesign reads and changes it during play.
    /// </summary>
    public static int Currentlives;
    /// <summary>
    /// The saved count from the "lives" key, refreshed on Start and by SetLives.
    /// </summary>
    public static int ReusableLives;
    public string[] temp;
    public Text LivesText;
    private static MenuUserInterface instance;
    /// <summary>
    /// A 1-based level number; GameDesign.OnEnable uses Level - 1 as an index into its level list.
    /// </summary>
    public static int Level;
    /// <summary>
    /// Kept within 1 to 6 by the next and prev buttons; each value picks a car transform and an
    /// unlock threshold in Update.
    /// </summary>
    public static int CarSelected = 1;




    /// <summary>
    /// Lazily finds and caches the scene's MenuUserInterface; a destroyed cached object compares
    /// equal to null, so a reloaded scene triggers a new search.
    /// </summary>
    static public MenuUserInterface Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<MenuUserInterface>();
            }
            return instance;
        }
    }
    
    // Use this for initialization
    void Start()
    {
        Currentlives = 2;
        ReusableLives = PlayerPrefs.GetInt("lives",0);
        LivesText.text = ReusableLives + " Lives";
        isrewardCoins = false;

        // Arriving after the next button skips the main ad panel and opens the levels panel
        // directly.
        if (GameDesign.isnext)
        {
            MainAd.SetActive(false);
            LevelsPanel.SetActive(true);
        }
        // Level goes back to 1 on every menu load until a level button sets it.
        Level = 1;
        // timeScale is global across scenes, so it is set back to normal here.
        Time.timeScale = 1f;
        
        // Saved "levels" is the highest completed level, so buttons 0 through that value unlock,
        // one past the last completed: with 3 saved, indices 0 to 3 (levels 1 to 4) become
        // interactable. The Count bound stops the loop when the saved value is larger than the
        // list.
        for (int i = 0; i <= PlayerPrefs.GetInt("levels") && i < LevelsToiteract.Count; i++)
        {
            LevelsToiteract[i].interactable = true;
        }

        // Music on is stored as 0 and a missing key reads as 0, so audio starts unpaused.
        if (PlayerPrefs.GetInt("music") == 0)
        {
            IsmusicOn = true;
        }
        else
        {
            IsmusicOn = false;
        }
        if (IsmusicOn)
        {
            MusicOff.SetActive(false);
            MusicOn.SetActive(true);
            AudioListener.pause = false;
        }
        else
        {
            MusicOff.SetActive(true);
            MusicOn.SetActive(false);
            AudioListener.pause = true;
        }

    }
    public void Link1()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game1&hl=en");
    }
    public void Link2()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game2&hl=en");
    }


    // Update is called once per frame
    void Update()
    {
        // Each frame the camera moves a fraction of the remaining distance toward the car's
        // transform, which eases it in: at 60 fps a factor of 2 covers about 3.3% per frame. Car 1
        // uses a factor of 1 and is never locked.
        if (CarSelected == 1)
        {
            cam.transform.position = Vector3.Lerp(cam.transform.position, car1.transform.position, Time.deltaTime * 1f);
            cam.transform.rotation = Quaternion.Lerp(cam.transform.rotation, car1.transform.rotation, Time.deltaTime * 1f);
            Play.SetActive(true);
            Lock.SetActive(false);
        }
        if (CarSelected == 2)
        {
            cam.transform.position = Vector3.Lerp(cam.transform.position, car2.transform.position, Time.deltaTime * 2f);
            cam.transform.rotation = Quaternion.Lerp(cam.transform.rotation, car2.transform.rotation, Time.deltaTime * 2f);

            // Car n needs saved progress of 3 × (n − 1): car 2 needs 3, and so on up to car 6,
            // which needs 15. Play and Lock are set every frame, so they follow a change of car at
            // once.
            if (PlayerPrefs.GetInt("levels") >= 3)
            {
                Play.SetActive(true);
                Lock.SetActive(false);
            }
            else
            {
                LevelNeededTounlock.text = "Complete Level 3";
                Play.SetActive(false);
                Lock.SetActive(true);
            }
        }
        if (CarSelected == 3)
        {
            cam.transform.position = Vector3.Lerp(cam.transform.position, car3.transform.position, Time.deltaTime * 2f);
            cam.transform.rotation = Quaternion.Lerp(cam.transform.rotation, car3.transform.rotation, Time.deltaTime * 2f);
            if (PlayerPrefs.GetInt("levels") >= 6)
            {
                Play.SetActive(true);
                Lock.SetActive(false);
            }
            else
            {
                LevelNeededTounlock.text = "Complete Level 6";
                Play.SetActive(false);
                Lock.SetActive(true);
            }
        }
        if (CarSelected == 4)
        {
            cam.transform.position = Vector3.Lerp(cam.transform.position, car4.transform.position, Time.deltaTime * 2f);
            cam.transform.rotation = Quaternion.Lerp(cam.transform.rotation, car4.transform.rotation, Time.deltaTime * 2f);
            if (PlayerPrefs.GetInt("levels") >= 9)
            {
                Play.SetActive(true);
                Lock.SetActive(false);
            }
            else
            {
                LevelNeededTounlock.text = "Complete Level 9";
                Play.SetActive(false);
                Lock.SetActive(true);
            }
        }
        if (CarSelected == 5)
        {
            cam.transform.position = Vector3.Lerp(cam.transform.position, car5.transform.position, Time.deltaTime * 2f);
            cam.transform.rotation = Quaternion.Lerp(cam.transform.rotation, car5.transform.rotation, Time.deltaTime * 2f);
            if (PlayerPrefs.GetInt("levels") >= 12)
            {
                Play.SetActive(true);
                Lock.SetActive(false);
            }
            else
            {
                LevelNeededTounlock.text = "Complete Level 12";
                Play.SetActive(false);
                Lock.SetActive(true);
            }
        }
        if (CarSelected == 6)
        {
            cam.transform.position = Vector3.Lerp(cam.transform.position, car6.transform.position, Time.deltaTime * 2f);
            cam.transform.rotation = Quaternion.Lerp(cam.transform.rotation, car6.transform.rotation, Time.deltaTime * 2f);
            if (PlayerPrefs.GetInt("levels") >= 15)
            {
                Play.SetActive(true);
                Lock.SetActive(false);
            }
            else
            {
                LevelNeededTounlock.text = "Complete Level 15";
                Play.SetActive(false);
                Lock.SetActive(true);
            }
        }

        // The exit and menu checks form an if/else, so one press moves a single step. The showroom
        // and levels checks follow in this order for a reason. Closing the levels panel opens the
        // showroom without that same press closing it again. Closing the showroom reactivates the
        // menu only after the menu check has already run.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (ExitPanel.activeSelf)
            {
                ExitPanel.SetActive(false);
                MenuPanel.SetActive(true);
                MainAd.SetActive(true);
            }
            else if(MenuPanel.activeSelf)
            {
                MenuPanel.SetActive(false);
                ExitPanel.SetActive(true);
                MainAd.SetActive(false);
            }
            if(ShowRoom.activeSelf)
            {
                ShowroomPanel.SetActive(false);
                ShowRoom.SetActive(false);
                MenuPanel.SetActive(true);
                mainMenu.enabled = true;
                MainAd.SetActive(true);
                AdsManager.Instance.ShowAppLovinStartApp();
            }
            if(LevelsPanel.activeSelf)
            {
                LevelsPanel.SetActive(false);
                ShowRoom.SetActive(true);
               
            }
        }
    }

    /// <summary>
    /// Dispatches on the button name; the branches are separate checks, and unknown names do
    /// nothing.
    /// </summary>
    public void MenuUI(string buttonName)
    {
        if (buttonName == "play")
        {
            ShowRoom.SetActive(true);
            mainMenu.enabled = false;
            MainAd.SetActive(false);
            // The showroom panel appears one second later through showroom(), which also hides the
            // menu panel.
            Invoke("showroom",1f);
        }
        
        if (buttonName == "levels")
        {
            AdsManager.Instance.HideBanner();
            ShowRoom.SetActive(false);
            MenuPanel.SetActive(false);
            LevelsPanel.SetActive(true);
        }
        if (buttonName == "back")
        {

            // After a finished level, back goes to the showroom instead and clears isnext, so
            // later presses take the normal path.
            if(GameDesign.isnext)
            {
                ShowRoom.SetActive(true);
                mainMenu.enabled = false;
                LevelsPanel.SetActive(false);
                Invoke("showroom",1f);
                GameDesign.isnext = false;
            }
            else
            {
                // Closing the exit panel reactivates the menu, so the menu check is an else if,
                // as for Escape, or it would reopen the exit panel on the same press.
                if (ExitPanel.activeSelf)
                {
                    MenuPanel.SetActive(true);
                    ExitPanel.SetActive(false);
                }
                else if (MenuPanel.activeSelf)
                {
                    MenuPanel.SetActive(false);
                    ExitPanel.SetActive(true);
                    MainAd.SetActive(false);
                }
                // Same order as Escape: showroom before levels, so the showroom opened by closing
                // the levels panel stays open.
                if (ShowRoom.activeSelf)
                {
                    ShowroomPanel.SetActive(false);
                    ShowRoom.SetActive(false);
                    MenuPanel.SetActive(true);
                    mainMenu.enabled = true;
                    MainAd.SetActive(true);
                    AdsManager.Instance.ShowAppLovinStartApp();
                }
                if (LevelsPanel.activeSelf)
                {
                    LevelsPanel.SetActive(false);
                    ShowRoom.SetActive(true);
                    MainAd.SetActive(false);
                    
                }
            }
        }
        if (buttonName == "yes")
        {
            Application.Quit();
        }
        if (buttonName == "no")
        {
            ExitPanel.SetActive(false);
            MenuPanel.SetActive(true);
            MainAd.SetActive(true);

        }
        if (buttonName == "cross")
        {
            ExitPanel.SetActive(false);
            MenuPanel.SetActive(true);
        }
        if (buttonName == "exit")
        {
            ExitPanel.SetActive(true);
            AdsManager.Instance.ShowApLovinRewardedVideo();
        }
        if (buttonName == "next")
        {
            // Wraps around: next from 6 gives 7, which resets to 1; prev from 1 gives 0, which
            // resets to 6.
            CarSelected++;
            if (CarSelected > 6)
            {
                CarSelected = 1;
            }
        }
        if (buttonName == "prev")
        {
            CarSelected--;
            if (CarSelected < 1)
            {
                CarSelected = 6;
            }
        }
        if (buttonName == "music")
        {
            // The flip is saved as 0 for on and 1 for off, the values Start and
            // GameDesign.OnEnable read.
            IsmusicOn = !IsmusicOn;
            if (IsmusicOn)
            {
                MusicOff.SetActive(false);
                MusicOn.SetActive(true);
                PlayerPrefs.SetInt("music", 0);
                AudioListener.pause = false;
            }
            else
            {
                MusicOff.SetActive(true);
                MusicOn.SetActive(false);
                PlayerPrefs.SetInt("music", 1);
                AudioListener.pause = true;
            }

        }
        if(buttonName == "Ad1")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game3");
        }
        if (buttonName == "QuiteAd")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game4");
        }
        if (buttonName == "rate")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game5");
        }

    }
     /// <summary>
     /// Re-reads the saved count so the label and ReusableLives match after other code writes the
     /// "lives" key.
     /// </summary>
     public void SetLives()
    {
        LivesText.text = PlayerPrefs.GetInt("lives")+" Lives";
        ReusableLives = PlayerPrefs.GetInt("lives", 0);
    }
    /// <summary>
    /// Run by Invoke one second after play or back, so the showroom shows before its panel replaces
    /// the menu.
    /// </summary>
    void showroom()
    {
        ShowroomPanel.SetActive(true);
        MenuPanel.SetActive(false);
    }
   /// <summary>
   /// Stores the chosen level for GameDesign.OnEnable, then activates the loading object; OnEnable
   /// indexes level objects with levelNum - 1 and switches object sets above 15.
   /// </summary>
   public void LevelToSelect(int levelNum)
    {
        AdsManager.Instance.ShowInterstitial();
        AdsManager.Instance.ShowBannerAtTop();
        Level = levelNum;
        Loading.SetActive(true);
      
      
    }
  

}
