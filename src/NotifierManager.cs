/*
 * Floating UI text shows NotifierValue, rises 50 units above its starting anchored y at 70 units
 * per second while the game runs unpaused, then fades out and destroys itself. Game over destroys
 * it at once, and pausing freezes it in place.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class NotifierManager : MonoBehaviour {

    /// <summary>
    /// Start copies this into the Text only once, so it has to be set before Start runs.
    /// </summary>
    internal string NotifierValue;
    internal float MaxYMovePos;

    public virtual void Start () {

        GetComponent<Text>().text = NotifierValue;

        MaxYMovePos = GetComponent<RectTransform>().anchoredPosition.y +50;

    }

    public virtual void Update () {

        if(Camera.main.GetComponent<GameManager>().GameOver == false)
        {

            if(Camera.main.GetComponent<GameManager>().GamePaused == false)
            {

                float Y = Mathf.MoveTowards(GetComponent<RectTransform>().anchoredPosition.y, MaxYMovePos,70 * Time.deltaTime);

                Vector2 tmpPos = GetComponent<RectTransform>().anchoredPosition;

                tmpPos.y = Y;

                GetComponent<RectTransform>().anchoredPosition = tmpPos;

                // Fading starts once y passes MaxYMovePos - 30. Starting at y 100, the target is
                // 150 and fading begins above 120, about 0.3 s in. At 0.05 alpha per frame, an
                // opaque label takes about 20 frames to reach zero.
                if(GetComponent<RectTransform>().anchoredPosition.y > MaxYMovePos - 30)
                {

                    if(GetComponent<Text>().color.a > 0)
                    {

                        float A = GetComponent<Text>().color.a -0.05f;

                        Color tmpTransparentColor = GetComponent<Text>().color;

                        tmpTransparentColor.a = A;

                        GetComponent<Text>().color = tmpTransparentColor;

                    }
                    else
                    {
                        Destroy(gameObject); 
                    }

                }
                else
                {

                    int A = 1;

                    Color tmpOpaqueColor = GetComponent<Text>().color;

                    tmpOpaqueColor.a = A;

                    GetComponent<Text>().color = tmpOpaqueColor;

                }

            }

        }
        else
        {
            Destroy (gameObject);
        }

    }
}
