/*
 * Spawns circles or a boss into CirclesContainer from a coroutine started in Start. Between passes
 * it waits GameManager.SpawnCirclesSpeed seconds, reading the value again each pass. Mode 0 places
 * one plain or super circle per pass. Any other mode spawns one boss and waits until the container
 * is empty before going on. When the game is paused, over or in debug mode, nothing spawns and the
 * check repeats every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class SpawnCirclesManager : MonoBehaviour {

    private Vector3 RandomCirclePos;
    private float RandomCircleSize;
    /// <summary>
    /// Holds every prefab under Resources/Prefabs whose name contains SuperCircle.
    /// GetProbability(1) gives the index into this list.
    /// </summary>
    private List<GameObject> SuperCircleTypes = new List<GameObject>();
    public virtual void Start () {

        foreach(Object Prefab in Resources.LoadAll("Prefabs", typeof(GameObject)))
        {

            if(((GameObject)Prefab).name.Contains("SuperCircle"))
            {

                SuperCircleTypes.Add ((GameObject)Prefab);

            }

        }

        StartCoroutine(GameMode());

    }

    public virtual IEnumerator GameMode () {

        while(true)
        {

            if(Camera.main.GetComponent<GameManager>().GamePaused == false && Camera.main.GetComponent<GameManager>().GameOver == false && Camera.main.GetComponent<GameManager>().DebugMode == false)
            {

                if(Camera.main.GetComponent<GameManager>().GameMode == 0)
                {

                    RandomCircleSize = Random.Range(Camera.main.GetComponent<GameManager>().MinCirclesSize, Camera.main.GetComponent<GameManager>().MaxCirclesSize);

                    RandomCirclePos = (Vector3)GameManager.GetProbability(3);

                    // Super circles keep their prefab size, and only plain circles get the random
                    // size; with bounds 50 and 150, a roll of 97 gives a 97 by 97 sizeDelta.
                    // Sibling index 0 puts the new circle first among the container's children.
                    if((bool)GameManager.GetProbability(4))
                    {

                        GameObject RandomCircle = SuperCircleTypes[(int)GameManager.GetProbability(1)];

                        GameObject SuperCircle = (GameObject)Instantiate(RandomCircle, RandomCirclePos, transform.rotation);

                        SuperCircle.transform.SetParent(GameObject.Find("CirclesContainer").transform, false);

                        SuperCircle.transform.SetSiblingIndex (0);

                    }
                    else
                    {

                        GameObject Circle = (GameObject)Instantiate ((GameObject)Resources.Load("Prefabs/CircleTypes/Circle", typeof(GameObject)), RandomCirclePos, transform.rotation);

                        Circle.transform.SetParent(GameObject.Find("CirclesContainer").transform, false);

                        Circle.transform.SetSiblingIndex (0);

                        Circle.GetComponent<RectTransform>().sizeDelta = new Vector2 (RandomCircleSize, RandomCircleSize);

                    }

                }
                else
                {

                    // The boss prefab path ends with the GetProbability(7) result as text.
                    // SetParent with false keeps local values, so the spawner's world position
                    // becomes the boss's local position inside the container.
                    GameObject Boss = (GameObject)Instantiate (((GameObject)Resources.Load("Prefabs/Boss/Boss" + GameManager.GetProbability(7), typeof(GameObject))), transform.position, transform.rotation);

                    Boss.transform.SetParent(GameObject.Find("CirclesContainer").transform, false);

                    // This wait ignores pause and lasts until the container has no children left.
                    while (GameObject.Find("CirclesContainer").transform.childCount > 0)
                    {

                        yield return null;

                    }

                }

                yield return new WaitForSeconds(Camera.main.GetComponent<GameManager>().SpawnCirclesSpeed);

            }

            yield return null;

        }

    }
}
