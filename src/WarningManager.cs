/*
 * Shows an animated warning overlay. Two back frames fade in and spin in opposite directions while
 * the label shows random symbols that turn into the letters of WARNING one at a time; then the
 * frames fade out and the object destroys itself. Start sets both frame alphas to zero and
 * launches two coroutines that share TimerRestoreText: RandomizeText advances it and rebuilds
 * WarnText, while ScaleAlphaColor fades in, waits for the timer to reach 8, then fades out. Update
 * spins the frames, copies WarnText into the Text child every frame, and removes the overlay early
 * when the game ends or the game-over frame is showing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class WarningManager : MonoBehaviour
{
    /// <summary>
    /// Label content built by RandomizeText; the coroutine never touches the Text component, and
    /// Update pushes this string to it each frame.
    /// </summary>
    string WarnText = string.Empty;

    /// <summary>
    /// Shared progress counter that runs from 0 to just past 8. RandomizeText raises it, and
    /// ScaleAlphaColor holds the fade-out until it reaches 8.
    /// </summary>
    float TimerRestoreText;

    public virtual void Start()
    {
        // Alpha starts at 0 so the fade-in begins fully transparent. The Color is copied, edited
        // and assigned back because a struct returned by a property cannot be changed in place.
        Color transparency;
        transparency= transform.FindChild("BackFrame1").GetComponent<Image>().color;
        transparency.a = 0;
        transform.FindChild("BackFrame1").GetComponent<Image>().color = transparency;
        transparency= transform.FindChild("BackFrame2").GetComponent<Image>().color;
        transparency.a = 0;
        transform.FindChild("BackFrame2").GetComponent<Image>().color = transparency;
        transform.FindChild("Text").GetComponent<Text>().fontSize = 17;
        // Both coroutines start from this call, and ScaleAlphaColor's middle wait only ends
        // because RandomizeText keeps raising the shared timer.
        StartCoroutine(ScaleAlphaColor());
        StartCoroutine(RandomizeText());
    }

    public virtual void Update()
    {
        // Destroy takes effect at the end of the frame, so the rest of this Update still runs once
        // after the check passes.
        if (Camera.main.GetComponent<GameManager>().GameOver || GameObject.Find("ExternalFrameGameOver").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Show"))
        {
            UnityEngine.Object.Destroy(gameObject);
        }
        if (!Camera.main.GetComponent<GameManager>().GamePaused)
        {
            // Each unpaused frame turns BackFrame1 one degree forward and BackFrame2 one degree
            // back around z, so the spin speed depends on frame rate.
            float angle = transform.FindChild("BackFrame1").transform.eulerAngles.z + 1;
            Vector3 euler = transform.FindChild("BackFrame1").transform.eulerAngles;
            euler.z = angle;
            transform.FindChild("BackFrame1").transform.eulerAngles = euler;
            float angle0 = transform.FindChild("BackFrame2").transform.eulerAngles.z - 1;
            Vector3 euler0 = transform.FindChild("BackFrame2").transform.eulerAngles;
            euler0.z = angle0;
            transform.FindChild("BackFrame2").transform.eulerAngles = euler0;
        }
        transform.FindChild("Text").GetComponent<Text>().text = WarnText;
    }

    public virtual IEnumerator ScaleAlphaColor()
    {
        // Fade-in adds 0.05 to both alphas each frame, which takes about 20 frames from 0, and
        // stops once either frame reaches 1. It does not check GamePaused, so it also runs while
        // the game is paused.
        while (!(transform.FindChild("BackFrame1").GetComponent<Image>().color.a >= 1) && transform.FindChild("BackFrame2").GetComponent<Image>().color.a < 1)
        {
            float alpha = transform.FindChild("BackFrame1").GetComponent<Image>().color.a + 0.05f;
            Color transparency = transform.FindChild("BackFrame1").GetComponent<Image>().color;
            transparency.a = alpha;
            transform.FindChild("BackFrame1").GetComponent<Image>().color=transparency;
            float alpha0 = transform.FindChild("BackFrame2").GetComponent<Image>().color.a + 0.05f;
            Color transparency0 = transform.FindChild("BackFrame2").GetComponent<Image>().color;
            transparency0.a = alpha0;
            transform.FindChild("BackFrame2").GetComponent<Image>().color=transparency0;
            yield return null;
        }
        // Keeps the frames fully visible until RandomizeText has pushed the timer to 8.
        while (TimerRestoreText < 8)
            yield return null;
        // Fade-out mirrors the fade-in, subtracting 0.05 per frame until either alpha reaches 0,
        // and then the overlay removes itself.
        while (!(transform.FindChild("BackFrame1").GetComponent<Image>().color.a <= 0) && transform.FindChild("BackFrame2").GetComponent<Image>().color.a > 0)
        {
            float alpha = transform.FindChild("BackFrame1").GetComponent<Image>().color.a - 0.05f;
            Color transparency = transform.FindChild("BackFrame1").GetComponent<Image>().color;
            transparency.a = alpha;
            transform.FindChild("BackFrame1").GetComponent<Image>().color=transparency;
            float alpha0 = transform.FindChild("BackFrame2").GetComponent<Image>().color.a - 0.05f;
            Color transparency0 = transform.FindChild("BackFrame2").GetComponent<Image>().color;
            transparency0.a = alpha0;
            transform.FindChild("BackFrame2").GetComponent<Image>().color=transparency0;
            yield return null;
        }
        UnityEngine.Object.Destroy(gameObject);
    }

    public virtual IEnumerator RandomizeText()
    {
        // Keeps its last value whenever the timer lands exactly on a whole number, because every
        // range below excludes both of its ends.
        int SwitchState = 0;
        while (TimerRestoreText < 8)
        {
            if (!Camera.main.GetComponent<GameManager>().GamePaused)
            {
                // Each step adds 0.15, so the timer reaches 7.95 after 53 unpaused steps and 8.1
                // after 54, which ends the loop. For example, at 2.4 the state is 2, giving W and
                // A followed by five random symbols.
                TimerRestoreText = TimerRestoreText + 0.15f;
                if (!(TimerRestoreText <= 0) && !(TimerRestoreText >= 1))
                {
                    SwitchState = 0;
                }
                else if (!(TimerRestoreText <= 1) && !(TimerRestoreText >= 2))
                {
                    SwitchState = 1;
                }
                else if (!(TimerRestoreText <= 2) && !(TimerRestoreText >= 3))
                {
                    SwitchState = 2;
                }
                else if (!(TimerRestoreText <= 3) && !(TimerRestoreText >= 4))
                {
                    SwitchState = 3;
                }
                else if (!(TimerRestoreText <= 4) && !(TimerRestoreText >= 5))
                {
                    SwitchState = 4;
                }
                else if (!(TimerRestoreText <= 5) && !(TimerRestoreText >= 6))
                {
                    SwitchState = 5;
                }
                else if (!(TimerRestoreText <= 6) && !(TimerRestoreText >= 7))
                {
                    SwitchState = 6;
                }
                else if (!(TimerRestoreText <= 7) && !(TimerRestoreText >= 8))
                {
                    SwitchState = 7;
                }
                // State n keeps the first n letters of WARNING and fills the remaining 7 − n
                // places with fresh symbols on each step, so the word appears from left to right.
                // By state 7 all seven letters are fixed.
                if (SwitchState == 0)
                    WarnText = RandomSymbol(GameManager.GetProbability(6))+RandomSymbol(GameManager.GetProbability(6))+RandomSymbol(GameManager.GetProbability(6))+RandomSymbol(GameManager.GetProbability(6))+RandomSymbol(GameManager.GetProbability(6))+RandomSymbol(GameManager.GetProbability(6))+RandomSymbol(GameManager.GetProbability(6));
                else if (SwitchState == 1)
                    WarnText = "W"+RandomSymbol(GameManager.GetProbability(6))+RandomSymbol(GameManager.GetProbability(6))+RandomSymbol(GameManager.GetProbability(6))+RandomSymbol(GameManager.GetProbability(6))+RandomSymbol(GameManager.GetProbability(6))+RandomSymbol(GameManager.GetProbability(6));
                else if (SwitchState == 2)
                    WarnText = "W"+"A"+RandomSymbol(GameManager.GetProbability(6))+RandomSymbol(GameManager.GetProbability(6))+RandomSymbol(GameManager.GetProbability(6))+RandomSymbol(GameManager.GetProbability(6))+RandomSymbol(GameManager.GetProbability(6));
                else if (SwitchState == 3)
                    WarnText = "W"+"A"+"R"+RandomSymbol(GameManager.GetProbability(6))+RandomSymbol(GameManager.GetProbability(6))+RandomSymbol(GameManager.GetProbability(6))+RandomSymbol(GameManager.GetProbability(6));
                else if (SwitchState == 4)
                    WarnText = "W"+"A"+"R"+"N"+RandomSymbol(GameManager.GetProbability(6))+RandomSymbol(GameManager.GetProbability(6))+RandomSymbol(GameManager.GetProbability(6));
                else if (SwitchState == 5)
                    WarnText = "W"+"A"+"R"+"N"+"I"+RandomSymbol(GameManager.GetProbability(6))+RandomSymbol(GameManager.GetProbability(6));
                else if (SwitchState == 6)
                    WarnText = "W"+"A"+"R"+"N"+"I"+"N"+RandomSymbol(GameManager.GetProbability(6));
                else if (SwitchState == 7)
                    WarnText = "W"+"A"+"R"+"N"+"I"+"N"+"G";
            }
            // Waits three frames between steps whether or not the game is paused, so the unpaused
            // reveal takes about 54 × 3 = 162 frames.
            int i = 0;
            while (i < 3)
            {
                yield return null;
                i++;
            }
        }
    }

    /// <summary>
    /// The argument is an object, so Equals compares the boxed value. Any value
    /// other than 0 to 4 returns null, and concatenating null adds nothing, which shortens the
    /// displayed text.
    /// </summary>
    public virtual string RandomSymbol(object RandomResult)
    {
        // The chained conditionals test the values 0 to 4 in order, and each value maps to one of
        // five fixed symbols.
        return Equals(RandomResult, 0)?"♤": Equals(RandomResult, 1)?"♧": Equals(RandomResult, 2)?"♢": Equals(RandomResult, 3)?"♔": Equals(RandomResult, 4)?"♛":  null ;
    }

}
