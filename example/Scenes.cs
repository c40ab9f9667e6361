/*
 * Builds each scene's objects in code, setting the game scripts' public fields the way the editor
 * would. Register hands the builders to Engine in build-list order: splash is index 0, menu is 1
 * and gameplay is 2, the indices that Program and LoadingScreen load. Each builder runs inside
 * Engine.Load, and New puts every object into the loaded scene. Objects made inactive get neither
 * OnEnable nor Start until something activates them. The names given here are the ones that
 * Program's tap, trigger, collide and show commands look up.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The three scenes of the build list, built as the editor wires them.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The order sets the indices, so reordering changes what Load(0) and LoadLevel(2) build.
        Engine.SetScenes(("splash", Splash), ("menu", Menu), ("gameplay", Gameplay));
    }

    static GameObject New(string name, bool active = true, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.SetActive(active);
        // Parenting happens after SetActive, so a child made active still counts as inactive under
        // an inactive parent, as FailMessage does under FailPanel. Positions are world positions,
        // so parenting moves nothing.
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    static void Splash()
    {
        New("Splash").AddComponent<Splash>();
        New("BackButtonAd").AddComponent<StartAppBackPlugin>();
    }

    static void Menu()
    {
        MenuUserInterface menu = New("Menu").AddComponent<MenuUserInterface>();
        menu.MainAd = New("MainAd");
        menu.MenuPanel = New("MenuPanel");
        menu.ShowRoom = New("ShowRoom", false);
        menu.ShowroomPanel = New("ShowroomPanel", false);
        menu.LevelsPanel = New("LevelsPanel", false);
        menu.ExitPanel = New("ExitPanel", false);
        menu.Play = New("Play");
        menu.Lock = New("Lock", false);
        menu.MusicOn = New("MusicOn");
        menu.MusicOff = New("MusicOff", false);
        menu.Loading = New("Loading", false);
        menu.Loading.AddComponent<LoadingScreen>();
        // This object is active itself but sits under Lock, which starts inactive, so it shows
        // only once Lock does.
        menu.LevelNeededTounlock = New("LevelNeededTounlock", true, menu.Lock).AddComponent<Text>();
        menu.LivesText = New("LivesText").AddComponent<Text>();
        menu.mainMenu = New("MainMenuAnimation").AddComponent<Animator>();
        menu.cam = New("MenuCamera");
        menu.cam.AddComponent<Camera>();
        menu.LevelsToiteract = new List<Button>();
        // Builds LevelButton1 to LevelButton20 under LevelsPanel, none of them interactable at
        // first.
        for (int i = 0; i < 20; i++)
        {
            Button button = New("LevelButton" + (i + 1), true, menu.LevelsPanel).AddComponent<Button>();
            button.interactable = false;
            menu.LevelsToiteract.Add(button);
        }
        GameObject[] anchors = new GameObject[6];
        // These are the showroom anchors car1 to car6: x = 5i, y = 1, z = -4, pitched 10 degrees
        // and turned 60i degrees about y. For example, car4 (i = 3) sits at (15, 1, -4) turned 180
        // degrees.
        for (int i = 0; i < 6; i++)
        {
            anchors[i] = New("car" + (i + 1));
            anchors[i].transform.position = new Vector3(5f * i, 1f, -4f);
            anchors[i].transform.rotation = Quaternion.Euler(new Vector3(10f, 60f * i, 0f));
        }
        menu.car1 = anchors[0];
        menu.car2 = anchors[1];
        menu.car3 = anchors[2];
        menu.car4 = anchors[3];
        menu.car5 = anchors[4];
        menu.car6 = anchors[5];
    }

    static void Gameplay()
    {
        GameDesign game = New("Game").AddComponent<GameDesign>();
        game.LevelsToEnable = new List<GameObject>();
        // Builds Level1 to Level20, all inactive, each with a finish box, an obstacle and a
        // checkpoint at z = 50i. For example, CheckPoint3 sits at (2, 0.5, 150).
        for (int i = 1; i <= 20; i++)
        {
            GameObject level = New("Level" + i, false);
            New("Finish" + i, true, level, "finish").AddComponent<BoxCollider>();
            GameObject obstacle = New("Obstacle" + i, true, level, "obstacle");
            obstacle.AddComponent<Renderer>().material = new Material { name = "Barrier" };
            obstacle.AddComponent<Animator>();
            GameObject checkPoint = New("CheckPoint" + i, true, level);
            checkPoint.AddComponent<CheckPoint>();
            checkPoint.AddComponent<BoxCollider>();
            checkPoint.transform.position = new Vector3(2f, 0.5f, 50f * i);
            game.LevelsToEnable.Add(level);
        }
        game.ObjEnableDisable = new[] { New("City"), New("Desert"), New("DesertLights") };
        Material flash = new Material { name = "Flash" };
        game.CarsToEnable = new List<GameObject>();
        // Builds Car1 to Car6, inactive and tagged Ourplayer, the tag CheckPoint accepts. Each
        // car's collider lets it be the other side of a trigger command, and all six share one
        // Flash material.
        for (int i = 1; i <= 6; i++)
        {
            GameObject car = New("Car" + i, false, null, "Ourplayer");
            car.layer = 2;
            Obstacles obstacles = car.AddComponent<Obstacles>();
            obstacles.Scripts = game.gameObject;
            obstacles.materialToAssign = flash;
            car.AddComponent<RCCCarControllerV2>();
            car.AddComponent<BoxCollider>();
            game.CarsToEnable.Add(car);
        }
        game.HUD = New("HUD");
        game.GamePausePanel = New("PausePanel", false);
        game.GameCompletePanel = New("CompletePanel", false);
        game.GameFailPanel = New("FailPanel", false);
        New("FailMessage", true, game.GameFailPanel);
        New("FailOffer", true, game.GameFailPanel);
        // All three buttons start inactive, and as children of FailPanel they also stay hidden
        // while it is.
        game.ContAndrewardVideoButton = new[] { New("ContinueButton", false, game.GameFailPanel), New("RewardVideoButton", false, game.GameFailPanel), New("NoLivesButton", false, game.GameFailPanel) };
        // There are two lives labels, one in the fail panel and one in the HUD.
        game.lives = new[] { New("LivesCount", true, game.GameFailPanel).AddComponent<Text>(), New("LivesLabel", true, game.HUD).AddComponent<Text>() };
        game.tutorial = New("Tutorial", false);
        game.Race = New("Race", true, game.HUD);
        game.Reverse = New("Reverse", false, game.HUD);
        game.DGear = New("DGear", true, game.HUD);
        game.RGear = New("RGear", false, game.HUD);
        game.loading = New("Loading", false);
        game.loading.AddComponent<LoadingScreen>();
        // Tagged mar, so FindGameObjectWithTag can reach it while it is active.
        GameObject marker = New("FinishMarker", true, null, "mar");
        New("MarkerReached", false, marker);
        New("MarkerAhead", true, marker);
        GameObject hurdle = New("Hurdle");
        hurdle.AddComponent<Hurdle>();
        hurdle.AddComponent<BoxCollider>();
        hurdle.AddComponent<Animator>();
        New("GameGUI").AddComponent<GamePlayGUI>();
        // The gameplay camera has orthographic size 10 on a 1280 x 720 view, which show prints as
        // size 10.00.
        GameObject cam = New("GameCamera");
        Camera camera = cam.AddComponent<Camera>();
        camera.orthographicSize = 10f;
        camera.pixelWidth = 1280;
        camera.pixelHeight = 720;
        cam.AddComponent<TouchCamera>();
        cam.transform.position = new Vector3(0f, 0f, -10f);
    }
}
