/*
 * Moves a UI element to the right at a random speed and inflates each circle it touches on the
 * way. Start waits until SpawnBonusMalusManager.WarningMessage is null before picking the speed;
 * until then the speed is 0, so the element stays put. Update removes the element at x 655 or at
 * game over, holds it still while paused, and grows each touched circle once.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;


[Serializable]
public class InflateManager : MonoBehaviour
{
    private float MoveSpeed;

    public virtual IEnumerator Start()
    {
        while (SpawnBonusMalusManager.WarningMessage != null) yield return null;
        // Integer Random.Range excludes its top, so the speed is 300 to 499 units per second.
        this.MoveSpeed = Random.Range(300, 500);
    }

    public virtual void Update()
    {
        // Destroy takes effect at the end of the frame, so the circle scan below still runs this
        // frame.
        if (!(this.GetComponent<RectTransform>().anchoredPosition.x >=
              655) && !Camera.main.GetComponent<GameManager>().GameOver)
        {
            if (!Camera.main.GetComponent<GameManager>().GamePaused)
            {
                float x = Mathf.MoveTowards(this.GetComponent<RectTransform>().anchoredPosition.x, 655,
                    this.MoveSpeed * Time.deltaTime);
                Vector2 anchoredPosition = this.GetComponent<RectTransform>().anchoredPosition;
                anchoredPosition.x = x;
                this.GetComponent<RectTransform>().anchoredPosition = anchoredPosition;
            }
        }
        else
        {
            Destroy(this.gameObject);
        }

        int index = 0;
        Component[] children =
            GameObject.Find("CirclesContainer").GetComponentsInChildren(typeof(Transform));
        // A circle counts as touched when the world-space distance between the two centres is
        // below the circle's width divided by 100, which is 0.5 for a 50-wide circle.
        for (int length = children.Length; index < length; ++index)
            if (children[index].GetComponent<CircleManager>() != null &&
                !children[index].GetComponent<CircleManager>().HoveredByInflate)
                if (!(Vector2.Distance(this.transform.position, children[index].transform.position) >=
                      children[index].GetComponent<RectTransform>().sizeDelta.x / 100))
                {
                    GameObject.Find("EffectsSound").GetComponent<AudioSource>().PlayOneShot(
                        (AudioClip) Resources.Load("Sounds/Effects/Inflate", typeof(AudioClip)));
                    // HoveredByInflate stops a repeat, so with InflatePower 5 a 50-wide circle
                    // grows once, to 55.
                    children[index].GetComponent<CircleManager>().NewCircleSize =
                        children[index].GetComponent<RectTransform>().sizeDelta +
                        new Vector2(Camera.main.GetComponent<GameManager>().InflatePower,
                            Camera.main.GetComponent<GameManager>().InflatePower);
                    children[index].GetComponent<CircleManager>().ScaleCircle = true;
                    children[index].GetComponent<CircleManager>().HoveredByInflate = true;
                }
    }
}
