/*
 * Runs one clickable, timed UI circle. Each click shrinks the circle until it drops below the
 * minimum size, which scores it, while a countdown ring may run out first and count it as missed.
 * Start finds the ring and text children and, only if both exist, starts DestroyDelay to fade them
 * in and count down. Update handles clicks and shrinking. SpawnNotifier settles the outcome on the
 * GameManager found on the main camera, or on a parent SuperCircleManager, and then destroys the
 * circle. ClearBonusSlotsManager empties slot images and fades its own image in or out depending
 * on whether one child transform has children.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[System.Serializable]
public class CircleManager : MonoBehaviour {
	/// <summary>
	/// Set by MouseEnter and MouseExit; Update accepts clicks only while this is true or the circle
	/// lies inside the dome.
	/// </summary>
	private bool Hover;
	internal bool HoveredByInflate;
	/// <summary>
	/// Target size for the shrink animation, set on each click and approached in Update.
	/// </summary>
	internal Vector2 NewCircleSize;
	internal bool ScaleCircle;
	private GameObject TimeRemainingProgressbar;
	private GameObject TimeRemainingText;
	/// <summary>
	/// Static, so it affects every circle at once: while true, countdowns pause and the ring and
	/// text fade to grey.
	/// </summary>
	[System.NonSerialized]
	public static bool TimeBreak;
	/// <summary>
	/// Collects the rounded-up starting width in SpawnNotifier and is zeroed once credited.
	/// </summary>
	private  int LocalScore;
	private GameObject ScoreNotifier;
	/// <summary>
	/// Runs from 1 down to 0 and doubles as the ring's fillAmount, so 1 draws a full ring and 0.5
	/// draws half.
	/// </summary>
	private float DestroyCirclesTime;
	private float InitCircleSize;
	[System.NonSerialized]
	public static GameObject ObjDome;
	[System.NonSerialized]
	public static Vector2 NewCircleSizeBonusValue;
	[System.NonSerialized]
	public static float DestroyCirclesSpeedBonusValue;

	public CircleManager() {
			DestroyCirclesTime = 1;
		}

	public virtual void MouseEnter () {
			Hover = true;
		}

	public virtual void MouseExit () {
			Hover = false;
		}

	public virtual void Start () {
			InitCircleSize = GetComponent<RectTransform>().sizeDelta.x;
			// Timed circles need both children; without them no countdown starts, the circle
			// cannot be missed, and SpawnNotifier only plays a sound.
			if (transform.FindChild("TimeRemainingProgressbar") != null) {
				TimeRemainingProgressbar = transform.FindChild("TimeRemainingProgressbar").gameObject;
			}
			if (transform.FindChild("TimeRemainingText") != null) {
				TimeRemainingText = transform.FindChild("TimeRemainingText").gameObject;
			}
			if (TimeRemainingProgressbar != null && TimeRemainingText != null) {
				// Colours are set first and their alpha is then cleared, so DestroyDelay can fade
				// everything in from fully transparent.
				GetComponent<Image>().color = Color.black;
				Color CircleColor = GetComponent<Image>().color;
				CircleColor.a = 0;
				GetComponent<Image>().color = CircleColor;
				TimeRemainingProgressbar.GetComponent<RectTransform>().sizeDelta = GetComponent<RectTransform>().sizeDelta + new Vector2(20, 20);
				TimeRemainingProgressbar.GetComponent<Image>().color = Color.green;
				Color ProgressbarColor = TimeRemainingProgressbar.GetComponent<Image>().color;
				ProgressbarColor.a = 0;
				TimeRemainingProgressbar.GetComponent<Image>().color = ProgressbarColor;
				TimeRemainingText.GetComponent<Text>().color = Color.green;
				Color TextColor = TimeRemainingText.GetComponent<Text>().color;
				TextColor.a = 0;
				TimeRemainingText.GetComponent<Text>().color = TextColor;
				StartCoroutine_Auto(DestroyDelay());
			}
		}

	public virtual void Update () {
			if (!Camera.main.GetComponent<GameManager>().GameOver) {
				if (!Camera.main.GetComponent<GameManager>().GamePaused) {
					if (TimeRemainingProgressbar != null && TimeRemainingText != null) {
						// Resizing the ring every frame keeps it at 1.4 times the shrinking
						// circle, e.g. 140 for a 100-wide circle.
						TimeRemainingProgressbar.GetComponent<RectTransform>().sizeDelta = GetComponent<RectTransform>().sizeDelta * 1.4f;
						TimeRemainingProgressbar.GetComponent<Image>().fillAmount = DestroyCirclesTime;
						if (transform.parent.name.Contains("SuperCircle")) {
							// Lets a SuperCircle parent read how much of this part's time remains.
							transform.parent.GetComponent<SuperCircleManager>().DestroyTimeRemaining = TimeRemainingProgressbar.GetComponent<Image>().fillAmount;
						}
						// Clears the z component of the text's rotation quaternion each frame to
						// counter z-axis rotation inherited from the circle.
						Quaternion TextRotation = TimeRemainingText.transform.rotation;
						TextRotation.z = 0;
						TimeRemainingText.transform.rotation = TextRotation;
						// Text scales with the circle: a width of 100 gives size 20.
						TimeRemainingText.GetComponent<Text>().fontSize = (int)(GetComponent<RectTransform>().sizeDelta.x / 5);
						if (!TimeBreak) {
							// Bands: green above 0.7, orange between 0.3 and 0.7, red below 0.3.
							// Each Lerp moves 3*deltaTime of the way per frame and keeps the
							// current alpha so the fade-in is not undone. Exact values such as 1,
							// 0.7 and 0.3 match no branch and leave the colour unchanged.
							if (DestroyCirclesTime > 0.7f && DestroyCirclesTime < 1f) {
								TimeRemainingProgressbar.GetComponent<Image>().color = Color.Lerp(TimeRemainingProgressbar.GetComponent<Image>().color, new Color(0, 1, 0, TimeRemainingProgressbar.GetComponent<Image>().color.a), 3 * Time.deltaTime);
								TimeRemainingText.GetComponent<Text>().color = Color.Lerp(TimeRemainingText.GetComponent<Text>().color, new Color(0, 1, 0, TimeRemainingText.GetComponent<Text>().color.a), 3 * Time.deltaTime);
							} else if (DestroyCirclesTime > 0.3f && DestroyCirclesTime < 0.7f) {
								TimeRemainingProgressbar.GetComponent<Image>().color = Color.Lerp(TimeRemainingProgressbar.GetComponent<Image>().color, new Color(1, 0.7f, 0, TimeRemainingProgressbar.GetComponent<Image>().color.a), 3 * Time.deltaTime);
								TimeRemainingText.GetComponent<Text>().color = Color.Lerp(TimeRemainingText.GetComponent<Text>().color, new Color(1, 0.7f, 0, TimeRemainingText.GetComponent<Text>().color.a), 3 * Time.deltaTime);
							} else if (DestroyCirclesTime > 0 && DestroyCirclesTime < 0.3f) {
								TimeRemainingProgressbar.GetComponent<Image>().color = Color.Lerp(TimeRemainingProgressbar.GetComponent<Image>().color, new Color(1, 0, 0, TimeRemainingProgressbar.GetComponent<Image>().color.a), 3 * Time.deltaTime);
								TimeRemainingText.GetComponent<Text>().color = Color.Lerp(TimeRemainingText.GetComponent<Text>().color, new Color(1, 0, 0, TimeRemainingText.GetComponent<Text>().color.a), 3 * Time.deltaTime);
							}
						} else {
							TimeRemainingProgressbar.GetComponent<Image>().color = Color.Lerp(TimeRemainingProgressbar.GetComponent<Image>().color, new Color(0.47f, 0.47f, 0.47f, TimeRemainingProgressbar.GetComponent<Image>().color.a), 3 * Time.deltaTime);
							TimeRemainingText.GetComponent<Text>().color = Color.Lerp(TimeRemainingText.GetComponent<Text>().color, new Color(0.47f, 0.47f, 0.47f, TimeRemainingText.GetComponent<Text>().color.a), 3 * Time.deltaTime);
						}
					}
					bool InflatedDome;
					if (ObjDome != null) {
						// World-space distance test: a dome 500 wide reaches 5 units from its
						// centre.
						InflatedDome = Vector2.Distance(GetComponent<RectTransform>().position, ObjDome.GetComponent<RectTransform>().position) < ObjDome.GetComponent<RectTransform>().sizeDelta.x / 100;
					} else {
						InflatedDome = false;
					}
					if (Hover || InflatedDome) {
						if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1)) {
							GameObject.Find("EffectsSound").GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Sounds/Effects/ReduceCircle", typeof(AudioClip)));
							// The target is taken from the current size, not the old target. For
							// example, size 120, ClickPower 20 and bonus (5,5) give 95.
							NewCircleSize = GetComponent<RectTransform>().sizeDelta - (new Vector2(Camera.main.GetComponent<GameManager>().ClickPower, Camera.main.GetComponent<GameManager>().ClickPower) + NewCircleSizeBonusValue);
							ScaleCircle = true;
						}
					}
					// While both axes stay at or above MinCirclesSize the circle keeps shrinking;
					// once either is smaller, it counts as reduced.
					if (GetComponent<RectTransform>().sizeDelta.x >= Camera.main.GetComponent<GameManager>().MinCirclesSize && GetComponent<RectTransform>().sizeDelta.y >= Camera.main.GetComponent<GameManager>().MinCirclesSize) {
						if (ScaleCircle) {
							// MoveTowards moves the size up to 100 units per second; the animation
							// stops when either axis equals its target.
							if (GetComponent<RectTransform>().sizeDelta.x != NewCircleSize.x && GetComponent<RectTransform>().sizeDelta.y != NewCircleSize.y) {
								GetComponent<RectTransform>().sizeDelta = Vector2.MoveTowards(GetComponent<RectTransform>().sizeDelta, NewCircleSize, 100 * Time.deltaTime);
							} else {
								ScaleCircle = false;
							}
						}
					} else {
						SpawnNotifier(false, GetComponent<RectTransform>().anchoredPosition, new Color(0, 0.39f, 1, 1));
					}
				}
			} else {
				// Game over removes every circle on its next Update.
				Object.Destroy(gameObject);
			}
		}

	/// <summary>
	/// The first loop adds 0.05 alpha per frame, so the fade-in takes 20 frames, and ring and text
	/// copy the circle's alpha. The second loop counts down, and a miss is reported only if the
	/// circle still exists when time reaches zero.
	/// </summary>
	public virtual IEnumerator DestroyDelay () {
			while (GetComponent<Image>().color.a < 1) {
				Color CircleColor = GetComponent<Image>().color;
				CircleColor.a = GetComponent<Image>().color.a + 0.05f;
				GetComponent<Image>().color = CircleColor;
				Color ProgressbarColor = TimeRemainingProgressbar.GetComponent<Image>().color;
				ProgressbarColor.a = GetComponent<Image>().color.a;
				TimeRemainingProgressbar.GetComponent<Image>().color = ProgressbarColor;
				Color TextColor = TimeRemainingText.GetComponent<Text>().color;
				TextColor.a = GetComponent<Image>().color.a;
				TimeRemainingText.GetComponent<Text>().color = TextColor;
				yield return null;
			}
			while (DestroyCirclesTime > 0) {
				// While paused, over, on a time break or in DebugMode, the loop still yields each
				// frame but the time holds.
				if (!Camera.main.GetComponent<GameManager>().GamePaused && !Camera.main.GetComponent<GameManager>().GameOver && !TimeBreak && !Camera.main.GetComponent<GameManager>().DebugMode) {
					// The speeds are amounts per frame at 60 frames a second; scaled by deltaTime, a
					// circle lasts as long at any frame rate.
					if (!transform.parent.name.Contains("SuperCircle")) {
						// Time runs only when speed minus bonus is positive, so a bonus at or
						// above the speed freezes the timer instead of refilling it. Speed 0.005
						// with bonus 0.001 removes 0.004 per frame at 60 fps: 250 frames, about
						// 4.17 seconds.
						if (Camera.main.GetComponent<GameManager>().DestroyCirclesSpeed - DestroyCirclesSpeedBonusValue > 0) {
							DestroyCirclesTime -= (Camera.main.GetComponent<GameManager>().DestroyCirclesSpeed - DestroyCirclesSpeedBonusValue) * 60 * Time.deltaTime;
						}
					} else if (Camera.main.GetComponent<GameManager>().DestroySuperCirclesSpeed - DestroyCirclesSpeedBonusValue > 0) {
						DestroyCirclesTime -= (Camera.main.GetComponent<GameManager>().DestroySuperCirclesSpeed - DestroyCirclesSpeedBonusValue) * 60 * Time.deltaTime;
					}
					// Two decimals, e.g. 0.4567 shows 0.46.
					TimeRemainingText.GetComponent<Text>().text = (Mathf.Round(DestroyCirclesTime * 100) / 100).ToString();
				}
				yield return null;
			}
			SpawnNotifier(true, GetComponent<RectTransform>().anchoredPosition, Color.red);
		}

	/// <summary>
	/// Ordinary circles spawn a coloured notifier and change the GameManager score, multiplier or
	/// reduced count. SuperCircle parts report to their parent instead, and untimed circles only
	/// play a sound. Every path ends by destroying this circle.
	/// </summary>
	public virtual void SpawnNotifier (bool Missed, Vector3 Pos, Color Col) {
			LocalScore += Mathf.CeilToInt(InitCircleSize);
			if (TimeRemainingProgressbar != null && TimeRemainingText != null) {
				if (!transform.parent.name.Contains("SuperCircle")) {
					ScoreNotifier = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/Notifier", typeof(GameObject)), Pos, Quaternion.identity);
					ScoreNotifier.transform.SetParent(GameObject.Find("ScoreNotifierContainer").transform, false);
					ScoreNotifier.GetComponent<Text>().color = Col;
					if (!Missed) {
						ReducedCircleSound();
						if (Camera.main.GetComponent<GameManager>().ClickPower > 0) {
							ResetInputDelay();
						}
						ScoreNotifier.GetComponent<NotifierManager>().NotifierValue = "Score +" + LocalScore;
						// Score 1000, LocalScore 80 and multiplier 1.5 give 1120; the int cast
						// drops any fraction.
						Camera.main.GetComponent<GameManager>().Score = (int)(Camera.main.GetComponent<GameManager>().Score + LocalScore * Camera.main.GetComponent<GameManager>().ScoreMultiplier);
						LocalScore = 0;
						Camera.main.GetComponent<GameManager>().ScoreMultiplier += Camera.main.GetComponent<GameManager>().ScoreMultiplierIncrement;
						Camera.main.GetComponent<GameManager>().ReducedCircles += 1;
					} else {
						MissedCircleSound();
						ScoreNotifier.GetComponent<NotifierManager>().NotifierValue = "Missed";
						// A miss resets the streak multiplier to its starting value.
						Camera.main.GetComponent<GameManager>().ScoreMultiplier = Camera.main.GetComponent<GameManager>().InitScoreMultiplier;
					}
				} else if (!Missed) {
					ReducedCircleSound();
					if (Camera.main.GetComponent<GameManager>().ClickPower > 0) {
						ResetInputDelay();
					}
					transform.parent.GetComponent<SuperCircleManager>().DestroyedCircles += 1;
					transform.parent.GetComponent<SuperCircleManager>().ReducedPartsScore += LocalScore;
					LocalScore = 0;
				} else {
					MissedCircleSound();
				}
			} else {
				ReducedCircleSound();
			}
			Object.Destroy(gameObject);
		}

	public virtual void ResetInputDelay () {
			Camera.main.GetComponent<GameManager>().InputSpeedDelay = 0;
		}

	/// <summary>
	/// Static so other code can play the sound; each call loads the clip from Resources and plays
	/// it once on the EffectsSound object.
	/// </summary>
	public static void ReducedCircleSound () {
			GameObject.Find("EffectsSound").GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Sounds/Effects/ReduceCircle", typeof(AudioClip)));
		}

	public static void MissedCircleSound () {
			GameObject.Find("EffectsSound").GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Sounds/Effects/MissedCircle", typeof(AudioClip)));
		}
}
/// <summary>
/// Each frame, fades its own image in or out depending on whether one child transform has children.
/// </summary>
[System.Serializable]
public class ClearBonusSlotsManager : MonoBehaviour {
	public virtual void ClearSlot () {
			int Index = 0;
			// The list includes this object's own transform first, then active descendants
			// depth-first.
			Component[] Children = GetComponentsInChildren(typeof(Transform));
			int Count = Children.Length;
			while (Index < Count) {
				Transform Child = (Transform)Children[Index];
				// Any transform whose name lacks "Slot" must carry an Image, since its fill is
				// cleared.
				if (!Child.name.Contains("ClearSlot") && !Child.name.Contains("Slot")) {
					Child.GetComponent<Image>().fillAmount = 0;
				}
				++Index;
			}
		}

	public virtual void Update () {
			// Fades to alpha 0 while the transform at index 2 has no children and back to 1
			// otherwise. At 5 per second, a full fade takes 0.2 seconds.
			if (((Transform)GetComponentsInChildren(typeof(Transform))[2]).childCount == 0) {
				Color FadedColor = GetComponent<Image>().color;
				FadedColor.a = Mathf.MoveTowards(GetComponent<Image>().color.a, 0, 5f * Time.deltaTime);
				GetComponent<Image>().color = FadedColor;
			} else {
				Color ShownColor = GetComponent<Image>().color;
				ShownColor.a = Mathf.MoveTowards(GetComponent<Image>().color.a, 1, 5f * Time.deltaTime);
				GetComponent<Image>().color = ShownColor;
			}
		}
}
