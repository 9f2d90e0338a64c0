/*
 * Holds the tuning values, counters and best records of a play session and drives the HUD around
 * them every frame. Start snapshots the starting values and paints each achievement icon red. It
 * loads saved bests when a save flag is set and schedules Save through PlayerPrefs every three
 * seconds. Update mirrors the audio volumes, drains click power in mode 0, ends the run when click
 * power or boss lives reach zero, handles the pause key, refreshes texts and bars, and turns icons
 * green as bests cross thresholds. ShowGameOver leads to ReturnToMenu, which waits for the circles
 * to clear before resetting counters. Other scripts reach this instance through the main camera.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;


[Serializable]
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// When true, Update skips the click-power drain, but the game-over check and the HUD refresh
    /// still run.
    /// </summary>
    internal bool DebugMode;

    /// <summary>
    /// Mode 0 drains click power and shows score and circle stats; any other value shows boss-rush
    /// lives and bosses destroyed instead.
    /// </summary>
    internal int GameMode;

    internal float MusicVolume;

    internal float EffectsVolume;

    /// <summary>
    /// Credits text; once the best score reaches 1000, Update writes it with one more line appended
    /// into the InfoDevelopment label.
    /// </summary>
    private string InfoDevelopment;

    public GameObject PauseReturnToMenuExternalFrame;

    /// <summary>
    /// Flipped by the pause key in Update; Start seeds it from where the pause menu sits when the
    /// scene opens.
    /// </summary>
    internal bool GamePaused;

    /// <summary>
    /// Latch so that a held pause key flips GamePaused only once; it clears only after the key is
    /// released and the menu has stopped at one end.
    /// </summary>
    private bool PausePressed;

    internal bool GameOver;

    /// <summary>
    /// Never assigned, so it stays 0: the pause menu counts as fully shown at y 0 or above.
    /// </summary>
    private float MinPauseMenuShowPos;

    /// <summary>
    /// Set to -350 in the constructor: the menu counts as hidden at y -350 or below.
    /// </summary>
    private float MaxPauseMenuShowPos;

    /// <summary>
    /// Achievement icons whose Image colour doubles as their unlock state: red while locked, green
    /// once the matching best passes its threshold.
    /// </summary>
    public GameObject Circlesx10;

    public GameObject Circlesx100;

    public GameObject Circlesx1000;

    public GameObject Bossx1;

    public GameObject Bossx10;

    public GameObject Bossx50;

    public GameObject Scorex1000;

    public GameObject Scorex10000;

    public GameObject Scorex50000;

    /// <summary>
    /// Deactivated in Start and activated when the best score first reaches 1000 in a session.
    /// </summary>
    public GameObject BGM;

    internal int ReducedCircles;

    internal int ReducedSuperCircles;

    internal int BossDestroyed;

    internal int Score;

    /// <summary>
    /// Bests are raised from the live counters every frame, stored by Save and compared against the
    /// achievement thresholds.
    /// </summary>
    internal int BestReducedCircles;

    internal int BestBossDestroyed;

    internal int BestScore;

    /// <summary>
    /// Init values are copied in Start so that ReturnToMenu can restore them; with the constructor
    /// values, click power goes back to 3.3 and lives go back to 3.
    /// </summary>
    internal float InitScoreMultiplier;

    internal float ScoreMultiplier;

    internal float ScoreMultiplierIncrement;

    /// <summary>
    /// Grows by TimeInputSpeedDelay per second of unpaused play in mode 0, and ReturnToMenu resets
    /// it to 0; the click-delay bar follows it.
    /// </summary>
    internal float InputSpeedDelay;

    internal float TimeInputSpeedDelay;

    internal float MaxInputSpeedDelay;

    internal float MinCirclesSize;

    internal float MaxCirclesSize;

    internal float SpawnCirclesSpeed;

    internal float InitClickPower;

    internal float ClickPower;

    internal float TimeClickPower;

    internal float DestroyCirclesSpeed;

    internal float DestroySuperCirclesSpeed;

    internal float ReduceLifeBossPower;

    internal int InitBossRushLives;

    internal int BossRushLives;

    internal int MaxBossRushLives;

    internal float ReduceLifeBonusPower;

    internal float MinDomeRange;

    internal float MaxDomeRange;

    /// <summary>
    /// Amount that InflateManager adds to both the width and the height of each circle it passes
    /// over.
    /// </summary>
    internal float InflatePower;

    public GameManager()
    {
        this.InfoDevelopment =
            "Design: Fenmeria" + "\n" +
            "Script: Fenmeria" + "\n" +
            "Graphics: Jallarel" + "\n" + "\n" +
            "Sound Effects: Jallarel" + "\n" + "\n" +
            "BGM:" + "\n" +
            "Geoplex - Origin";
        // Starting true keeps the drain, the game-over check and pause input inactive until a run
        // clears it.
        this.GameOver = true;
        this.MaxPauseMenuShowPos = -350;
        this.ScoreMultiplier = 1;
        this.ScoreMultiplierIncrement = 0.1f;
        this.TimeInputSpeedDelay = 0.1f;
        this.MaxInputSpeedDelay = 0.5f;
        this.MinCirclesSize = 15;
        this.MaxCirclesSize = 50;
        this.SpawnCirclesSpeed = 1;
        this.ClickPower = 3.3f;
        this.TimeClickPower = 0.01f;
        this.DestroyCirclesSpeed = 0.005f;
        this.DestroySuperCirclesSpeed = 0.002f;
        this.ReduceLifeBossPower = 0.04f;
        this.BossRushLives = 3;
        this.MaxBossRushLives = 3;
        this.ReduceLifeBonusPower = 0.002f;
        this.MinDomeRange = 70;
        this.MaxDomeRange = 320;
        this.InflatePower = 5;
    }

    public virtual void Start()
    {
        // Taken after the constructor has set the defaults, so ReturnToMenu resets to these
        // values.
        this.InitScoreMultiplier = this.ScoreMultiplier;
        this.InitClickPower = this.ClickPower;
        this.InitBossRushLives = this.BossRushLives;
        // Every icon starts red and Update turns the earned ones green again, so each unlock block
        // runs once per session.
        this.Circlesx10.GetComponent<Image>().color = Color.red;
        this.Circlesx100.GetComponent<Image>().color = Color.red;
        this.Circlesx1000.GetComponent<Image>().color = Color.red;
        this.Bossx1.GetComponent<Image>().color = Color.red;
        this.Bossx10.GetComponent<Image>().color = Color.red;
        this.Bossx50.GetComponent<Image>().color = Color.red;
        this.Scorex1000.GetComponent<Image>().color = Color.red;
        this.Scorex10000.GetComponent<Image>().color = Color.red;
        this.Scorex50000.GetComponent<Image>().color = Color.red;
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run skips Load and keeps zero
        // bests. Load has to come before the repeating Save, whose first call is due at once;
        // otherwise the stored bests would be overwritten with zeros.
        if (PlayerPrefs.GetInt("GameAlreadySaved") == 1) this.Load();
        this.InvokeRepeating("Save", 0f, 3f);
        // The pause menu's starting height decides the state. At or below -350 the menu is hidden,
        // so play starts unpaused and the stats panel is triggered; above that the game starts
        // paused. If the menu is not found, only an error is logged and GamePaused stays false.
        if (GameObject.Find("PauseMenu") != null)
            if (!(GameObject.Find("PauseMenu").GetComponent<RectTransform>().anchoredPosition.y >
                  this.MaxPauseMenuShowPos))
            {
                this.GamePaused = false;
                GameObject.Find("GUIStats").GetComponent<Animator>().SetTrigger("NewGame");
            }
            else
            {
                this.GamePaused = true;
            }
        else
            Debug.LogError("Oggetto PauseMenu disabilitato dalla scena");
        this.BGM.SetActive(false);
    }

    public virtual void Load()
    {
        this.MusicVolume = PlayerPrefs.GetFloat("MusicVolume");
        this.EffectsVolume = PlayerPrefs.GetFloat("EffectsVolume");
        this.BestReducedCircles = PlayerPrefs.GetInt("BestReducedCircles");
        this.BestBossDestroyed = PlayerPrefs.GetInt("BestBossDestroyed");
        this.BestScore = PlayerPrefs.GetInt("BestScore");
    }

    public virtual void Save()
    {
        PlayerPrefs.SetFloat("MusicVolume", this.MusicVolume);
        PlayerPrefs.SetFloat("EffectsVolume", this.EffectsVolume);
        PlayerPrefs.SetInt("BestReducedCircles", this.BestReducedCircles);
        PlayerPrefs.SetInt("BestBossDestroyed", this.BestBossDestroyed);
        PlayerPrefs.SetInt("BestScore", this.BestScore);
        PlayerPrefs.SetInt("GameAlreadySaved", 1);
    }

    public virtual void Update()
    {
        // Copies the live audio volumes into the camera's GameManager every frame, so the periodic
        // Save stores the current settings.
        Camera.main.GetComponent<GameManager>().MusicVolume =
            GameObject.Find("MusicSound").GetComponent<AudioSource>().volume;
        Camera.main.GetComponent<GameManager>().EffectsVolume =
            GameObject.Find("EffectsSound").GetComponent<AudioSource>().volume;
        // The GameOver guard makes the game-over sequence start once, on the first frame that
        // click power or lives reach 0.
        if (this.ClickPower <= 0 || this.BossRushLives <= 0)
            if (!this.GameOver)
                this.ShowGameOver(false);
        if (this.GameMode == 0)
        {
            if (!this.GamePaused && !this.GameOver && !this.DebugMode)
            {
                // Example: at 0.1 per second the delay passes the 0.5 limit after 5 seconds of
                // play; from then on click power drops by 0.01 a frame at 60 frames a second (0.6 a
                // second at any frame rate) until it is clamped at 0.
                this.InputSpeedDelay +=
                    this.TimeInputSpeedDelay * Time.deltaTime;
                if (!(this.InputSpeedDelay <=
                      this.MaxInputSpeedDelay))
                {
                    if (!(this.ClickPower <=
                          0)) this.ClickPower -= this.TimeClickPower * 60 * Time.deltaTime;
                    if (!(this.ClickPower >=
                          0)) this.ClickPower = 0;
                }
            }

            // Click power is shown to two decimals: 3.2567 becomes 325.67, rounds to 326 and
            // prints as 3.26. Both circle counters are summed for display.
            GameObject.Find("GameInfo").GetComponent<Text>().text =
                "Score: " + this.Score + "\n" +
                "Score Multiplier: " + this.ScoreMultiplier + "\n" +
                "Click Power: " + Mathf.Round(this.ClickPower * 100) / 100 + "\n" +
                "Circles Destroyed: " + (this.ReducedCircles + this.ReducedSuperCircles);
            // FinalScores is rewritten every frame, so the game-over frame always shows the
            // current run.
            GameObject.Find("FinalScores").GetComponent<Text>().text =
                "Score: " + this.Score + "\n" +
                "Reduced Circles: " + (this.ReducedCircles + this.ReducedSuperCircles) + "\n";
        }
        else
        {
            GameObject.Find("GameInfo").GetComponent<Text>().text =
                "Remaining Lives: " + this.BossRushLives + "\n" +
                "Boss Destroyed: " + this.BossDestroyed;
            GameObject.Find("FinalScores").GetComponent<Text>().text =
                "Remaining Lives: " + this.BossRushLives + "\n" +
                "Boss Destroyed: " + this.BossDestroyed;
        }

        GameObject.Find("MaxScores").GetComponent<Text>().text =
            "HighScore: " + this.BestScore + "\n" +
            "Max Reduced Circles: " + this.BestReducedCircles + "\n" +
            "Max Boss Destroyed: " + this.BestBossDestroyed;
        // Pause input is ignored after game over and while PauseManager.PauseClickWait is set; in
        // that case the pause label is cleared and the return frame hidden.
        if (!this.GameOver && !PauseManager.PauseClickWait)
        {
            if (Input.GetButton("P") || Input.GetButton("Cancel"))
                if (!this.PausePressed)
                {
                    // The same Pause trigger fires in both directions; the sound is picked from
                    // the state before the flip, so PauseOn plays when entering the pause.
                    GameObject.Find("PauseMenu").GetComponent<Animator>().SetTrigger("Pause");
                    if (!this.GamePaused)
                        GameObject.Find("EffectsSound").GetComponent<AudioSource>().PlayOneShot(
                            (AudioClip) Resources.Load("Sounds/Effects/PauseOn", typeof(AudioClip)));
                    else
                        GameObject.Find("EffectsSound").GetComponent<AudioSource>().PlayOneShot(
                            (AudioClip) Resources.Load("Sounds/Effects/PauseOff", typeof(AudioClip)));
                    this.GamePaused = !this.GamePaused;
                    PauseManager.AlreadyClickedInPause = false;
                    this.PausePressed = true;
                }

            // The latch is released only while the menu rests at either end (y at or above 0, or
            // at or below -350) and both keys are up, so a key held during the slide cannot toggle
            // again in mid-animation.
            if (GameObject.Find("PauseMenu").GetComponent<RectTransform>().anchoredPosition.y >=
                this.MinPauseMenuShowPos || !(GameObject.Find("PauseMenu").GetComponent<RectTransform>()
                                                  .anchoredPosition.y > this.MaxPauseMenuShowPos))
                if (!Input.GetButton("P") && !Input.GetButton("Cancel"))
                    this.PausePressed = false;
            // The label and the return frame are set once the menu is hidden (at or below
            // MaxPauseMenuShowPos, -350), so they come in with it on the next pause.
            if (!(GameObject.Find("PauseMenu").GetComponent<RectTransform>().anchoredPosition.y >
                  this.MaxPauseMenuShowPos))
            {
                GameObject.Find("GamePausedText").GetComponent<Text>().text = "Game Paused";
                this.PauseReturnToMenuExternalFrame.SetActive(true);
            }
        }
        else
        {
            GameObject.Find("GamePausedText").GetComponent<Text>().text = string.Empty;
            this.PauseReturnToMenuExternalFrame.SetActive(false);
        }

        // Both bars ease toward their targets at 3 units per second, so at 60 frames per second
        // the fill moves at most 0.05 per frame.
        GameObject.Find("MaxClickDelayPoint").GetComponent<Slider>().value =
            Mathf.MoveTowards(GameObject.Find("MaxClickDelayPoint").GetComponent<Slider>().value,
                this.MaxInputSpeedDelay, 3 * Time.deltaTime);
        GameObject.Find("DelayClickInternalFrame").transform.FindChild("Fill").GetComponent<Image>()
            .fillAmount =
            Mathf.MoveTowards(GameObject.Find("DelayClickInternalFrame").transform.FindChild("Fill")
                .GetComponent<Image>().fillAmount, this.InputSpeedDelay, 3 * Time.deltaTime);
        // The fill colour eases toward green while the fill is below the 0.5 limit and toward red
        // at or above it, which matches the point where the drain begins.
        if (!(GameObject.Find("DelayClickInternalFrame").transform.FindChild("Fill").GetComponent<Image>()
              .fillAmount >=
              this.MaxInputSpeedDelay))
            GameObject.Find("DelayClickInternalFrame").transform.FindChild("Fill").GetComponent<Image>()
                .color = Color.Lerp(
                    GameObject.Find("DelayClickInternalFrame").transform.FindChild("Fill")
                        .GetComponent<Image>().color, Color.green, 3 * Time.deltaTime);
        else
            GameObject.Find("DelayClickInternalFrame").transform.FindChild("Fill").GetComponent<Image>()
                .color = Color.Lerp(
                    GameObject.Find("DelayClickInternalFrame").transform.FindChild("Fill")
                        .GetComponent<Image>().color, Color.red, 3 * Time.deltaTime);
        // Bests only rise, and they are raised before the threshold checks so a new record unlocks
        // in the same frame. The circle record tracks ReducedCircles alone, without super circles.
        if (this.ReducedCircles > this.BestReducedCircles) this.BestReducedCircles = this.ReducedCircles;
        if (this.BossDestroyed > this.BestBossDestroyed) this.BestBossDestroyed = this.BossDestroyed;
        if (this.Score > this.BestScore) this.BestScore = this.Score;
        // Each threshold block runs once per session because the icon then turns green. The stored
        // key holds the best value reached, and a notification starts only while that key is still
        // 0, so an achievement earned in an earlier session is recoloured without a notice.
        if (this.BestReducedCircles >= 10 && this.Circlesx10.GetComponent<Image>().color == Color.red)
        {
            if (PlayerPrefs.GetInt("AlreadyUnlockedBestReducedCirclesx10") == 0)
                this.StartCoroutine_Auto(this.ExtraUnlocked(1));
            this.Circlesx10.GetComponent<Image>().color = Color.green;
            PlayerPrefs.SetInt("AlreadyUnlockedBestReducedCirclesx10", this.BestReducedCircles);
        }

        if (this.BestReducedCircles >= 100 &&
            this.Circlesx100.GetComponent<Image>().color == Color.red)
        {
            if (PlayerPrefs.GetInt("AlreadyUnlockedBestReducedCirclesx100") == 0)
                this.StartCoroutine_Auto(this.ExtraUnlocked(1));
            this.Circlesx100.GetComponent<Image>().color = Color.green;
            PlayerPrefs.SetInt("AlreadyUnlockedBestReducedCirclesx100", this.BestReducedCircles);
        }

        if (this.BestReducedCircles >= 1000 &&
            this.Circlesx1000.GetComponent<Image>().color == Color.red)
        {
            if (PlayerPrefs.GetInt("AlreadyUnlockedBestReducedCirclesx1000") == 0)
                this.StartCoroutine_Auto(this.ExtraUnlocked(1));
            this.Circlesx1000.GetComponent<Image>().color = Color.green;
            PlayerPrefs.SetInt("AlreadyUnlockedBestReducedCirclesx1000", this.BestReducedCircles);
        }

        if (this.BestBossDestroyed >= 1 && this.Bossx1.GetComponent<Image>().color == Color.red)
        {
            if (PlayerPrefs.GetInt("AlreadyUnlockedBestBossDestroyedx1") == 0)
                this.StartCoroutine_Auto(this.ExtraUnlocked(1));
            this.Bossx1.GetComponent<Image>().color = Color.green;
            PlayerPrefs.SetInt("AlreadyUnlockedBestBossDestroyedx1", this.BestBossDestroyed);
        }

        if (this.BestBossDestroyed >= 10 && this.Bossx10.GetComponent<Image>().color == Color.red)
        {
            if (PlayerPrefs.GetInt("AlreadyUnlockedBestBossDestroyedx10") == 0)
                this.StartCoroutine_Auto(this.ExtraUnlocked(1));
            this.Bossx10.GetComponent<Image>().color = Color.green;
            PlayerPrefs.SetInt("AlreadyUnlockedBestBossDestroyedx10", this.BestBossDestroyed);
        }

        if (this.BestBossDestroyed >= 50 && this.Bossx50.GetComponent<Image>().color == Color.red)
        {
            if (PlayerPrefs.GetInt("AlreadyUnlockedBestBossDestroyedx50") == 0)
                this.StartCoroutine_Auto(this.ExtraUnlocked(1));
            this.Bossx50.GetComponent<Image>().color = Color.green;
            PlayerPrefs.SetInt("AlreadyUnlockedBestBossDestroyedx50", this.BestBossDestroyed);
        }

        // Score 1000 uses mode 2, which adds a music notice, and shows the music switch.
        // GameObject.Find only finds active objects, so the credits label is checked every frame
        // outside the colour guard and its text is assigned only when it differs.
        if (this.BestScore >= 1000)
        {
            if (this.Scorex1000.GetComponent<Image>().color == Color.red)
            {
                if (PlayerPrefs.GetInt("AlreadyUnlockedBestScorex1000") == 0)
                    this.StartCoroutine_Auto(this.ExtraUnlocked(2));
                this.Scorex1000.GetComponent<Image>().color = Color.green;
                this.BGM.SetActive(true);
                PlayerPrefs.SetInt("AlreadyUnlockedBestScorex1000", this.BestScore);
            }

            if (GameObject.Find("InfoDevelopment") != null)
            {
                string infoText = this.InfoDevelopment + "\n" + "TheFatRat - Windfall";
                if (GameObject.Find("InfoDevelopment").GetComponent<Text>().text != infoText)
                    GameObject.Find("InfoDevelopment").GetComponent<Text>().text = infoText;
            }
        }

        if (this.BestScore >= 10000 && this.Scorex10000.GetComponent<Image>().color == Color.red)
        {
            if (PlayerPrefs.GetInt("AlreadyUnlockedBestScorex10000") == 0)
                this.StartCoroutine_Auto(this.ExtraUnlocked(1));
            this.Scorex10000.GetComponent<Image>().color = Color.green;
            PlayerPrefs.SetInt("AlreadyUnlockedBestScorex10000", this.BestScore);
        }

        if (this.BestScore >= 50000 && this.Scorex50000.GetComponent<Image>().color == Color.red)
        {
            if (PlayerPrefs.GetInt("AlreadyUnlockedBestScorex50000") == 0)
                this.StartCoroutine_Auto(this.ExtraUnlocked(1));
            this.Scorex50000.GetComponent<Image>().color = Color.green;
            PlayerPrefs.SetInt("AlreadyUnlockedBestScorex50000", this.BestScore);
        }
    }

    /// <summary>
    /// Mode 1 raises one achievement notice. Mode 2 waits 3 seconds, past the first notice's
    /// 2-second display, and then raises the music notice. Any other value behaves like 1.
    /// </summary>
    public virtual IEnumerator ExtraUnlocked(int UnlockedMode)
    {
        this.StartCoroutine_Auto(CallNotificationsSystem("You have unlocked an achievement"));
        if (UnlockedMode == 2)
        {
            yield return new WaitForSeconds(3f);
            this.StartCoroutine_Auto(CallNotificationsSystem("You have unlocked new BGM"));
        }
    }

    /// <summary>
    /// Static, so it must be started on some MonoBehaviour. The Notification trigger fires once at
    /// the start and again after 2 seconds, and a later call overwrites the text of an earlier one.
    /// </summary>
    public static IEnumerator CallNotificationsSystem(string Text)
    {
        GameObject.Find("EffectsSound").GetComponent<AudioSource>().PlayOneShot(
            (AudioClip) Resources.Load("Sounds/Effects/Notification", typeof(AudioClip)));
        GameObject.Find("NotificationsText").GetComponent<UnityEngine.UI.Text>().text = Text;
        GameObject.Find("NotificationsBorder").GetComponent<Animator>().SetTrigger("Notification");
        yield return new WaitForSeconds(2f);
        GameObject.Find("NotificationsBorder").GetComponent<Animator>().SetTrigger("Notification");
    }

    /// <summary>
    /// Swaps the MusicSound clip for a track loaded from Resources; Play restarts playback from the
    /// beginning.
    /// </summary>
    public virtual void BGM1()
    {
        GameObject.Find("MusicSound").GetComponent<AudioSource>().clip =
            (AudioClip) Resources.Load("Sounds/Origin", typeof(AudioClip));
        GameObject.Find("MusicSound").GetComponent<AudioSource>().Play();
    }

    public virtual void BGM2()
    {
        GameObject.Find("MusicSound").GetComponent<AudioSource>().clip =
            (AudioClip) Resources.Load("Sounds/Windfall", typeof(AudioClip));
        GameObject.Find("MusicSound").GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Returns a boxed value whose type depends on Method, so callers must cast it: 0, 4 and 5 give
    /// a bool; 1, 2, 6, 7 and 8 give an int; 3 gives a Vector3; 9 gives a float; anything else
    /// gives null. Integer Random.Range excludes its maximum, so method 0 is true for 251 to 299,
    /// which is 49 of 300 outcomes, about 16 percent.
    /// </summary>
    public static object GetProbability(int Method)
    {
        if (Method == 0)
        {
            return Random.Range(0, 300) > 250;
        }

        if (Method == 1)
        {
            return Random.Range(0, 3);
        }

        if (Method == 2)
        {
            return Random.Range(0, 4);
        }

        if (Method == 3)
        {
            // Each coordinate is an integer from -180 to 179.
            return new Vector3(Random.Range(-180, 180), Random.Range(-180, 180), 0);
        }

        if (Method == 4)
        {
            // True for 831 to 899: 69 of 900 outcomes, about 7.7 percent.
            return Random.Range(0, 900) > 830;
        }

        if (Method == 5)
        {
            // True for 1401 to 1499: 99 of 1500 outcomes, 6.6 percent.
            return Random.Range(0, 1500) > 1400;
        }

        if (Method == 6)
        {
            return Random.Range(0, 5);
        }

        if (Method == 7)
        {
            // Gives 1 to 4, against 0 to 4 for method 6.
            return Random.Range(1, 5);
        }

        if (Method == 8)
        {
            // Gives 1 to 99.
            return Random.Range(1, 100);
        }

        // The float overload can return both of its ends.
        return Method == 9 ? (object) Random.Range(0.0001f, 0.005f) : null;
    }

    /// <summary>
    /// FromPause only acts while the game is paused. From play it starts the game-over animation
    /// and submits the three bests through KongregateAPI. From the pause menu it zeroes click power
    /// and goes straight to ReturnToMenu, without the game-over animation.
    /// </summary>
    public virtual void ShowGameOver(bool FromPause)
    {
        if (!FromPause || FromPause && this.GamePaused)
        {
            this.GameOver = true;
            if (!FromPause)
                GameObject.Find("ExternalFrameGameOver").GetComponent<Animator>().SetTrigger("GameOver");
            else
                this.ClickPower = 0;
            // Each side panel's trigger fires only when its animator's base layer is in the Show
            // state.
            if (GameObject.Find("GUIClickDelay").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0)
                .IsName("Show")) GameObject.Find("GUIClickDelay").GetComponent<Animator>().SetTrigger("GUIClickDelay");
            if (GameObject.Find("GUIBoss").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Show"))
                GameObject.Find("GUIBoss").GetComponent<Animator>().SetTrigger("GUIBoss");
            if (GameObject.Find("GUIStats").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Show"))
                GameObject.Find("GUIStats").GetComponent<Animator>().SetTrigger("NewGame");
            if (!FromPause)
            {
                KongregateAPI.SubmitData("BestReducedCircles", this.BestReducedCircles);
                KongregateAPI.SubmitData("BestBossDestroyed", this.BestBossDestroyed);
                KongregateAPI.SubmitData("BestScore", this.BestScore);
            }
            else
            {
                this.BeforeReturnToMenu(true);
            }
        }
    }

    public virtual void BeforeReturnToMenu(bool FromPause)
    {
        // Starts ReturnToMenu as a coroutine, passing the same flag.
        if (!FromPause) this.StartCoroutine_Auto(this.ReturnToMenu(false));
        else this.StartCoroutine_Auto(this.ReturnToMenu(true));
    }

    /// <summary>
    /// Waits frame by frame until CirclesContainer has no children, so the reset happens only after
    /// the last circle is gone. It then restores the Start snapshots and zeroes the run counters.
    /// After a game over it also brings in the pause menu, marks the game paused and fires the
    /// GameOver trigger a second time. Coming from the pause menu, where the menu is already shown,
    /// neither of these happens.
    /// </summary>
    public virtual IEnumerator ReturnToMenu(bool FromPause)
    {
        while (GameObject.Find("CirclesContainer").transform.childCount > 0) yield return null;
        this.InputSpeedDelay = 0;
        this.ScoreMultiplier = this.InitScoreMultiplier;
        this.ClickPower = this.InitClickPower;
        this.BossRushLives = this.InitBossRushLives;
        this.Score = 0;
        this.ReducedCircles = 0;
        this.ReducedSuperCircles = 0;
        this.BossDestroyed = 0;
        if (!FromPause)
        {
            GameObject.Find("PauseMenu").GetComponent<Animator>().SetTrigger("Pause");
            this.GamePaused = true;
        }

        GameObject.Find("Logo").GetComponent<Animator>().SetTrigger("Logo");
        if (!FromPause) GameObject.Find("ExternalFrameGameOver").GetComponent<Animator>().SetTrigger("GameOver");
        PauseManager.AlreadyClickedInPause = false;
    }
}
