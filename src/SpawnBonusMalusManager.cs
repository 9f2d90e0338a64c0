/*
 * A coroutine started in Start drives timed spawning of bonus prefabs and of an inflate object
 * with a warning message, using GameManager.GetProbability for every roll. While the game is
 * unpaused, not over and not in debug mode, one pass runs and then waits 5 seconds; otherwise it
 * rechecks every frame. The two static references let PauseManager.WipeContainer destroy the
 * current warning and inflate objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class SpawnBonusMalusManager : MonoBehaviour {
    [System.NonSerialized]
    public static GameObject WarningMessage;
    [System.NonSerialized]
    public static GameObject InflateObj;
    /// <summary>
    /// Holds every GameObject under Resources/Prefabs whose name contains Bonus, in LoadAll order.
    /// The int from GetProbability(2) indexes this list.
    /// </summary>
    private List<GameObject> BonusTypes = new List<GameObject>();
    public virtual void Start () {

        foreach(Object Prefab in Resources.LoadAll("Prefabs", typeof(GameObject)))
        {

            if(((GameObject)Prefab).name.Contains("Bonus"))
            {

                BonusTypes.Add ((GameObject)Prefab);

            }

        }

        StartCoroutine(SpawnBonus());

    }

    public virtual IEnumerator SpawnBonus () {

        while(true)
        {

            if(Camera.main.GetComponent<GameManager>().GamePaused == false && Camera.main.GetComponent<GameManager>().GameOver == false && Camera.main.GetComponent<GameManager>().DebugMode == false)
            {

                if((bool)GameManager.GetProbability(0))
                {

                    GameObject RandomBonus = BonusTypes[(int)GameManager.GetProbability(2)];

                    bool SpawnObj = false;

                    // Mode 0 accepts any rolled bonus. Other modes spawn only bonuses whose name
                    // contains IncrementReducingCircles and skip the rest for this pass.
                    if(Camera.main.GetComponent<GameManager>().GameMode == 0){SpawnObj = true;}

                    else if(RandomBonus.name.Contains("IncrementReducingCircles")){SpawnObj = true;}

                    if(SpawnObj)
                    {

                        GameObject SpawnedObj = (GameObject)Instantiate (RandomBonus, (Vector3)GameManager.GetProbability(3), transform.rotation);

                        SpawnedObj.transform.SetParent(GameObject.Find("BonusContainer").transform, false);

                    }

                }

                if((bool)GameManager.GetProbability(5) && Camera.main.GetComponent<GameManager>().GameMode == 0)
                {

                    // A new inflate waits for the previous one. Once that one has no children it
                    // is destroyed, and after that frame the Unity null check ends the loop. This
                    // wait ignores pause and also holds up bonus spawns.
                    while (InflateObj != null)
                    {

                        if(InflateObj.transform.childCount == 0){Destroy(InflateObj);}

                        yield return null;

                    }

                    WarningMessage = (GameObject)Instantiate (((GameObject)Resources.Load("Prefabs/WarningMessage", typeof(GameObject))), Vector3.zero, transform.rotation);

                    WarningMessage.transform.SetParent(GameObject.Find("Canvas").transform, false);

                    WarningMessage.transform.SetSiblingIndex(0);

                    InflateObj = (GameObject)Instantiate (((GameObject)Resources.Load("Prefabs/Bonus-Malus/SceneObjects/Inflates", typeof(GameObject))), Vector3.zero, transform.rotation);

                    InflateObj.transform.SetParent(GameObject.Find("Canvas").transform, false);

                    InflateObj.transform.SetSiblingIndex(0);

                }

                yield return new WaitForSeconds (5);

            }

            yield return null;

        }

    }
}
