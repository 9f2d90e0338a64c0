/*
 * Pause-menu buttons animate a hover highlight and start a new game in the mode named by the
 * button. Buttons with a sibling Mask fill and drain that mask and a nested Hover image. The
 * static LastHoveredMask lets only one of those buttons stay filled. Buttons without a Mask
 * animate their first descendant image instead. NewGame sets GameManager's mode, flips GUI
 * animator triggers, wipes spawned objects when the mode changed, and resumes play.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PauseManager : MonoBehaviour {

    internal bool Hover;
    internal Color InitColor;

    private GameObject Mask;

    [System.NonSerialized]
    public static GameObject LastHoveredMask;

    [System.NonSerialized]
    public static int LastGameMode;

    [System.NonSerialized]
    public static bool AlreadyClickedInPause;
    [System.NonSerialized]
    public static bool PauseClickWait;

    public virtual void Start () {
        if(transform.parent.FindChild("Mask") != null)
        {
            Mask = transform.parent.FindChild("Mask").gameObject;
        }
        // The button under NewGame starts hovered, so it is highlighted when the menu first opens.
        if(transform.parent.name == "NewGame")
        {
            Hover = true;
            LastHoveredMask = transform.parent.gameObject;
        }
    }

    public virtual void MouseEnter () {
        Hover = true;
        if(Mask != null)
        {
            LastHoveredMask = transform.parent.gameObject;
        }
    }

    public virtual void MouseExit () {
        Hover = false;
    }

    public virtual void Update () {
        if(Mask != null)
        {
            if(Hover == true && LastHoveredMask == transform.parent.gameObject)
            {
                // Activating the mask uses one frame, and filling starts on the next. At 5 per
                // second a fill from 0 to 1 takes 0.2 s. Once the fill is full, the Mask component
                // is disabled.
                if(Mask.activeSelf == false)
                {

                    Mask.SetActive (true);

                }
                else
                {

                    if(Mask.GetComponent<Image>().fillAmount < 1)
                    {
                        Mask.GetComponent<Image>().fillAmount = Mathf.MoveTowards(Mask.GetComponent<Image>().fillAmount, 1,5 * Time.deltaTime);

                    }
                    else
                    {
                        Mask.GetComponent<UnityEngine.UI.Mask>().enabled = (false);

                    }

                    Mask.transform.parent.FindChild("FrameButtonExt").FindChild("FrameButtonInt").FindChild("Hover").GetComponent<Image>().fillAmount = Mathf.MoveTowards(Mask.transform.parent.FindChild("FrameButtonExt").FindChild("FrameButtonInt").FindChild("Hover").GetComponent<Image>().fillAmount, 1,5 * Time.deltaTime);

                }

            }
            else
            {
                // Draining runs in the reverse order: the Mask component is re-enabled first, then
                // the fill shrinks. As soon as either image reaches 0, the mask object is
                // deactivated.
                if(Mask.GetComponent<Image>().fillAmount > 0 && Mask.transform.parent.FindChild("FrameButtonExt").FindChild("FrameButtonInt").FindChild("Hover").GetComponent<Image>().fillAmount > 0)
                {
                    if(Mask.GetComponent<UnityEngine.UI.Mask>().enabled == false)
                    {

                        Mask.GetComponent<UnityEngine.UI.Mask>().enabled = (true);

                    }
                    else
                    {

                        Mask.GetComponent<Image>().fillAmount = Mathf.MoveTowards(Mask.GetComponent<Image>().fillAmount, 0,5 * Time.deltaTime);

                    }
                    Mask.transform.parent.FindChild("FrameButtonExt").FindChild("FrameButtonInt").FindChild("Hover").GetComponent<Image>().fillAmount = Mathf.MoveTowards(Mask.transform.parent.FindChild("FrameButtonExt").FindChild("FrameButtonInt").FindChild("Hover").GetComponent<Image>().fillAmount, 0,5 * Time.deltaTime);
                }
                else
                {

                    Mask.SetActive (false);

                }

            }

        }
        else
        {
            // Index 1 is the first descendant, because GetComponentsInChildren puts the object's
            // own Transform at index 0.
            if(Hover == true)
            {
                GetComponentsInChildren(typeof(Transform))[1].GetComponent<Image>().fillAmount = Mathf.MoveTowards(GetComponentsInChildren(typeof(Transform))[1].GetComponent<Image>().fillAmount, 1,5 * Time.deltaTime);
            }
            else
            {
                GetComponentsInChildren(typeof(Transform))[1].GetComponent<Image>().fillAmount = Mathf.MoveTowards(GetComponentsInChildren(typeof(Transform))[1].GetComponent<Image>().fillAmount, 0,5 * Time.deltaTime);
            }
        }

    }

    public virtual void NewGame () {
        if(AlreadyClickedInPause == false)
        {

            PauseClickWait = true;

            GameObject.Find("EffectsSound").GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Sounds/Effects/Click", typeof(AudioClip)));

            // The button's own name picks the mode: ArcadeMode sets 0 and resets BossDestroyed,
            // while BossRush sets 1. Mode 0 fires GUIBoss only while it is in Show and fires
            // GUIClickDelay only while it is not; mode 1 does the opposite.
            if(transform.name == "ArcadeMode")
            {

                Camera.main.GetComponent<GameManager>().GameMode = 0;

                Camera.main.GetComponent<GameManager>().BossDestroyed = 0;

                if(GameObject.Find("GUIBoss").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Show"))
                {
                    GameObject.Find("GUIBoss").GetComponent<Animator>().SetTrigger ("GUIBoss");
                }

                if(GameObject.Find("GUIClickDelay").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Show") == false)
                {
                    GameObject.Find("GUIClickDelay").GetComponent<Animator>().SetTrigger ("GUIClickDelay");
                }

                // Spawned objects are wiped only when this mode differs from the one last started.
                if(LastGameMode != Camera.main.GetComponent<GameManager>().GameMode)
                {
                    WipeContainer();
                }

            }
            if(transform.name == "BossRush")
            {

                Camera.main.GetComponent<GameManager>().GameMode = 1;

                if(GameObject.Find("GUIBoss").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Show") == false)
                {
                    GameObject.Find("GUIBoss").GetComponent<Animator>().SetTrigger ("GUIBoss");
                }

                if(GameObject.Find("GUIClickDelay").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Show"))
                {
                    GameObject.Find("GUIClickDelay").GetComponent<Animator>().SetTrigger ("GUIClickDelay");
                }

                if(LastGameMode != Camera.main.GetComponent<GameManager>().GameMode)
                {
                    WipeContainer();
                }

            }

            // If GUIStats is not in Show, the NewGame and Logo triggers fire and LastGameMode is
            // recorded here as well.
            if(GameObject.Find("GUIStats").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Show") == false)
            {

                GameObject.Find("GUIStats").GetComponent<Animator>().SetTrigger ("NewGame");

                GameObject.Find("Logo").GetComponent<Animator>().SetTrigger ("Logo");

                LastGameMode = Camera.main.GetComponent<GameManager>().GameMode;

            }

            GameObject.Find("PauseMenu").GetComponent<Animator>().SetTrigger ("Pause");

            Camera.main.GetComponent<GameManager>().GameOver = false;

            Camera.main.GetComponent<GameManager>().GamePaused = false;

            AlreadyClickedInPause = true;

            PauseClickWait = false;

        }

    }

    /// <summary>
    /// Clears everything spawned in both containers and the three slots, plus
    /// SpawnBonusMalusManager's current warning and inflate objects. It then records the mode, so
    /// starting the same mode again does not wipe.
    /// </summary>
    public virtual void WipeContainer () {

        foreach(Transform Child in GameObject.Find("CirclesContainer").transform)
        {
            if(Child.name != "CirclesContainer")
            {

                // Destroy takes effect at the end of the frame, so removing children while
                // iterating the Transform does not disturb the loop.
                Destroy (Child.gameObject);

            }

        }

        foreach(Transform Child in GameObject.Find("BonusContainer").transform)
        {
            if(Child.name != "BonusContainer")
            {

                Destroy (Child.gameObject);

            }

        }

        for(int i=1; i <= 3; ++i)
        {

            GameObject.Find("ClearSlot" + i).SendMessage ("ClearSlot");

        }

        Destroy (SpawnBonusMalusManager.WarningMessage);
        Destroy (SpawnBonusMalusManager.InflateObj);

        LastGameMode = Camera.main.GetComponent<GameManager>().GameMode;

    }
}
