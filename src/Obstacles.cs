/*
 * Watches this object's collisions to end a level. Hitting an obstacle-tagged object sets
 * isgameOver, flashes that object's material and shows the fail panel a second later. Entering a
 * finish-tagged trigger sets isgameComplete, then one second later shows the complete panel and
 * saves progress. The two static flags block each other, so a finish after a crash, or a crash
 * after finishing, doesn't start the other outcome. Panels are reached through the GameDesign
 * component on Scripts, and Start resets both flags because statics outlive scene reloads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Obstacles : MonoBehaviour {
    public GameObject Sun;
    
    // Each hit obstacle's own material, kept from its first hit so a later hit can't overwrite it.
    private Dictionary<GameObject, Material> materialOriginal = new Dictionary<GameObject, Material>();
    public Material materialToAssign;
    private Material materialOriginalf;
    public Material materialToAssignf;
    private Texture texture;


    
   

    public GameObject Scripts;
    public static bool isgameOver;
    public static bool isgameComplete;
    public static bool showFailAd = true;

    public List<GameObject> RigidHurdle;
    Material mat;
    GameObject objCol;
    
    // Use this for initialization
    void Start ()
    {
        print(PlayerPrefs.GetInt("levels"));
        isgameOver = false;
        isgameComplete = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
        
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "finish")
        {
            if (!isgameOver)
            {
                isgameComplete = true;
                print("Complete");
                // The one-second delay uses scaled time; the "mar" object's first child is shown
                // and its second hidden right away.
                Invoke("levelComplete", 1f);
                GameObject.FindGameObjectWithTag("mar").transform.GetChild(0).gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("mar").transform.GetChild(1).gameObject.SetActive(false);
            }
        }
    }
    void OnTriggerStay(Collider col)
    {
        
    }

    void OnCollisionEnter(Collision col)
    {
        
        if (col.gameObject.tag == "obstacle" && !isgameComplete)
        {

            isgameOver = true;
            Debug.Log("game Overrrr!");
            Invoke("levelFail", 1f);
            if (!materialOriginal.ContainsKey(col.gameObject))
                materialOriginal.Add(col.gameObject, col.gameObject.GetComponent<Renderer>().material);
            StartCoroutine(ChangeMat(col));
            // Only when this object is on layer 2 does the hit object get a Rigidbody of mass 10,
            // so physics can move it.
            if (gameObject.layer == 2)
            {
                col.gameObject.AddComponent<Rigidbody>();
                col.gameObject.GetComponent<Rigidbody>().mass = 10;
            }
            try
            {
                if (col.gameObject.GetComponent<Animator>() != null)
                    col.gameObject.GetComponent<Animator>().enabled = false;
                try
                {
                    if (col.gameObject.GetComponentInParent<Animator>() != null)
                        col.gameObject.GetComponentInParent<Animator>().enabled = false;
                }
                catch (MissingComponentException) { }
            }
            catch (MissingComponentException) { }

        }
    }
    void levelFail()
    {
        
        Scripts.GetComponent<GameDesign>().HUD.SetActive(false);
            Scripts.GetComponent<GameDesign>().GameFailPanel.SetActive(true);
            Debug.Log("xxx");
        
        // showFailAd limits this ad to one per fail; retry and continue set it true again.
        if (showFailAd)
        {
            AdsManager.Instance.ShowHeyzappAmobStartapp();
        }
        showFailAd = false;
    }
    void levelComplete()
    {
        Scripts.GetComponent<GameDesign>().HUD.SetActive(false);
        Scripts.GetComponent<GameDesign>().GameCompletePanel.SetActive(true);
        GetComponent<RCCCarControllerV2>().MissionFail();
        // Progress becomes this level unless more is already saved: at level 3, a saved 2 becomes
        // 3 and a saved 5 stays.
        if (PlayerPrefs.GetInt("levels") < (MenuUserInterface.Level + 1))
        {
            PlayerPrefs.SetInt("levels", MenuUserInterface.Level);
        }
        AdsManager.Instance.ShowUnityAdmobStartapp();
    }
    /// <summary>
    /// Swaps the hit object's material every 0.25 seconds, between the flash material and the one
    /// saved on the first hit. The loop has no exit, so it runs until this behaviour's coroutines
    /// stop, for instance when it is disabled or destroyed.
    /// </summary>
    IEnumerator ChangeMat(Collision col)
    {
        while(true)
        {
            yield return new WaitForSeconds(0.25f);
            col.gameObject.GetComponent<Renderer>().material = materialToAssign;
            yield return new WaitForSeconds(0.25f);
            col.gameObject.GetComponent<Renderer>().material = materialOriginal[col.gameObject];

        }
    }


}
