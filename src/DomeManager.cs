/// <summary>
/// A UI dome that follows the mouse cursor fades in, stays while the shared BonusSpawner reference
/// is set, then fades out and destroys itself. Start sizes three child selection circles relative
/// to the dome, makes the dome and the circles transparent, and starts DestroyDelay, which drives
/// that lifecycle. Clicking either mouse button runs HighlightSelectionCircles, a ripple that
/// passes full alpha from circle 1 to circle 3 and then fades out. The Highlight flag keeps two
/// ripples from running at once. The GameManager on the main camera supplies the pause and
/// game-over flags that halt movement and the dome's fades.
/// </summary>
[System.Serializable]
public class DomeManager : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Static, so every dome sees the same value; DestroyDelay keeps each dome fully shown for as
	/// long as this is non-null.
	/// </summary>
	[System.NonSerialized]
	public static UnityEngine.GameObject BonusSpawner;
	private bool Hover;
	/// <summary>
	/// True while a ripple is running; Update checks it so that clicks during a ripple do not start
	/// a second coroutine on the same circles, and step 4 of the ripple clears it.
	/// </summary>
	private bool Highlight;
	private UnityEngine.GameObject TimeRemainingProgressbar;
	public virtual void Start()
	{
		// Circles are sized as fractions of the dome; for example, a 100x100 dome gives circles of
		// 80 (100/1.25), 61 (60.6 rounded) and 41 (40.8 rounded).
		UnityEngine.Vector2 domeSize = gameObject.GetComponent<UnityEngine.RectTransform>().sizeDelta;
		int circleIndex;
		for (circleIndex = 1; circleIndex <= 3; circleIndex++)
		{
			if (circleIndex == 1)
			{
				transform.FindChild("SelectionCircle" + circleIndex).GetComponent<UnityEngine.RectTransform>().sizeDelta = new UnityEngine.Vector2(UnityEngine.Mathf.Round(domeSize.x / 1.25f), UnityEngine.Mathf.Round(domeSize.y / 1.25f));
			}
			else if (circleIndex == 2)
			{
				transform.FindChild("SelectionCircle" + circleIndex).GetComponent<UnityEngine.RectTransform>().sizeDelta = new UnityEngine.Vector2(UnityEngine.Mathf.Round(domeSize.x / 1.65f), UnityEngine.Mathf.Round(domeSize.y / 1.65f));
			}
			else if (circleIndex == 3)
			{
				transform.FindChild("SelectionCircle" + circleIndex).GetComponent<UnityEngine.RectTransform>().sizeDelta = new UnityEngine.Vector2(UnityEngine.Mathf.Round(domeSize.x / 2.45f), UnityEngine.Mathf.Round(domeSize.y / 2.45f));
			}
			// Color is a struct, so alpha must be read, changed and assigned back. Each circle
			// starts invisible so the ripple fades in from zero.
			UnityEngine.Color circleColor = transform.FindChild("SelectionCircle" + circleIndex).GetComponent<UnityEngine.UI.Image>().color;
			circleColor.a = 0;
			transform.FindChild("SelectionCircle" + circleIndex).GetComponent<UnityEngine.UI.Image>().color = circleColor;
		}
		// The dome also starts at alpha 0, which DestroyDelay's first loop relies on to fade it
		// in.
		UnityEngine.Color domeColor = gameObject.GetComponent<UnityEngine.UI.Image>().color;
		domeColor.a = 0;
		gameObject.GetComponent<UnityEngine.UI.Image>().color = domeColor;
		StartCoroutine(DestroyDelay());
	}
	public virtual void Update()
	{
		if (!UnityEngine.Camera.main.GetComponent<GameManager>().GamePaused)
		{
			// Mouse coordinates are rounded to whole pixels, and z = 10 places the point 10 units
			// in front of the camera; the dome stops following while the game is paused.
			transform.position = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Mathf.Round(UnityEngine.Input.mousePosition.x), UnityEngine.Mathf.Round(UnityEngine.Input.mousePosition.y), 10));
			if (UnityEngine.Input.GetMouseButtonDown(0) || UnityEngine.Input.GetMouseButtonDown(1))
			{
				if (!Highlight)
				{
					StartCoroutine(HighlightSelectionCircles());
					Highlight = true;
				}
			}
		}
	}
	/// <summary>
	/// Each step moves alpha by 30 * deltaTime per frame, so at 60 fps (deltaTime about 0.0167) a
	/// full 0 to 1 change takes two frames. Unlike the dome's fades, this coroutine ignores pause.
	/// </summary>
	public virtual System.Collections.IEnumerator HighlightSelectionCircles()
	{
		int step = 1;
		while (step <= 4)
		{
			switch (step)
			{
				case 1:
				{
					while (transform.FindChild("SelectionCircle1").GetComponent<UnityEngine.UI.Image>().color.a < 1)
					{
						float firstAlpha = UnityEngine.Mathf.MoveTowards(transform.FindChild("SelectionCircle1").GetComponent<UnityEngine.UI.Image>().color.a, (float)1, 30 * UnityEngine.Time.deltaTime);
						UnityEngine.Color firstColor = transform.FindChild("SelectionCircle1").GetComponent<UnityEngine.UI.Image>().color;
						firstColor.a = firstAlpha;
						transform.FindChild("SelectionCircle1").GetComponent<UnityEngine.UI.Image>().color = firstColor;
						yield return null;
					}
					break;
				}
				case 2:
				{
					// Cross-fade: circle 1 falls as circle 2 rises at the same rate, and the loop
					// ends once circle 2 reaches full alpha.
					while (transform.FindChild("SelectionCircle2").GetComponent<UnityEngine.UI.Image>().color.a < 1)
					{
						float fadingAlpha = UnityEngine.Mathf.MoveTowards(transform.FindChild("SelectionCircle1").GetComponent<UnityEngine.UI.Image>().color.a, (float)0, 30 * UnityEngine.Time.deltaTime);
						UnityEngine.Color fadingColor = transform.FindChild("SelectionCircle1").GetComponent<UnityEngine.UI.Image>().color;
						fadingColor.a = fadingAlpha;
						transform.FindChild("SelectionCircle1").GetComponent<UnityEngine.UI.Image>().color = fadingColor;
						float risingAlpha = UnityEngine.Mathf.MoveTowards(transform.FindChild("SelectionCircle2").GetComponent<UnityEngine.UI.Image>().color.a, (float)1, 30 * UnityEngine.Time.deltaTime);
						UnityEngine.Color risingColor = transform.FindChild("SelectionCircle2").GetComponent<UnityEngine.UI.Image>().color;
						risingColor.a = risingAlpha;
						transform.FindChild("SelectionCircle2").GetComponent<UnityEngine.UI.Image>().color = risingColor;
						yield return null;
					}
					break;
				}
				case 3:
				{
					while (transform.FindChild("SelectionCircle3").GetComponent<UnityEngine.UI.Image>().color.a < 1)
					{
						float fadingAlpha = UnityEngine.Mathf.MoveTowards(transform.FindChild("SelectionCircle2").GetComponent<UnityEngine.UI.Image>().color.a, (float)0, 30 * UnityEngine.Time.deltaTime);
						UnityEngine.Color fadingColor = transform.FindChild("SelectionCircle2").GetComponent<UnityEngine.UI.Image>().color;
						fadingColor.a = fadingAlpha;
						transform.FindChild("SelectionCircle2").GetComponent<UnityEngine.UI.Image>().color = fadingColor;
						float risingAlpha = UnityEngine.Mathf.MoveTowards(transform.FindChild("SelectionCircle3").GetComponent<UnityEngine.UI.Image>().color.a, (float)1, 30 * UnityEngine.Time.deltaTime);
						UnityEngine.Color risingColor = transform.FindChild("SelectionCircle3").GetComponent<UnityEngine.UI.Image>().color;
						risingColor.a = risingAlpha;
						transform.FindChild("SelectionCircle3").GetComponent<UnityEngine.UI.Image>().color = risingColor;
						yield return null;
					}
					break;
				}
				case 4:
				{
					// The last step only fades circle 3 out, then frees Highlight so the next
					// click can restart the ripple.
					while (transform.FindChild("SelectionCircle3").GetComponent<UnityEngine.UI.Image>().color.a > 0)
					{
						float lastAlpha = UnityEngine.Mathf.MoveTowards(transform.FindChild("SelectionCircle3").GetComponent<UnityEngine.UI.Image>().color.a, (float)0, 30 * UnityEngine.Time.deltaTime);
						UnityEngine.Color lastColor = transform.FindChild("SelectionCircle3").GetComponent<UnityEngine.UI.Image>().color;
						lastColor.a = lastAlpha;
						transform.FindChild("SelectionCircle3").GetComponent<UnityEngine.UI.Image>().color = lastColor;
						yield return null;
					}
					Highlight = false;
					break;
				}
			}
			step++;
		}
	}
	/// <summary>
	/// Fade in, hold while BonusSpawner is set, fade out, then destroy the dome.
	/// </summary>
	public virtual System.Collections.IEnumerator DestroyDelay()
	{
		// Alpha rises by 0.05 per unpaused frame, so about 20 such frames reach 1. Paused or
		// game-over frames still yield but leave alpha unchanged, holding the fade.
		while (gameObject.GetComponent<UnityEngine.UI.Image>().color.a < 1)
		{
			if (!UnityEngine.Camera.main.GetComponent<GameManager>().GamePaused && !UnityEngine.Camera.main.GetComponent<GameManager>().GameOver)
			{
				float raisedAlpha = gameObject.GetComponent<UnityEngine.UI.Image>().color.a + (float)0.05;
				UnityEngine.Color raisedColor = gameObject.GetComponent<UnityEngine.UI.Image>().color;
				raisedColor.a = raisedAlpha;
				gameObject.GetComponent<UnityEngine.UI.Image>().color = raisedColor;
			}
			yield return null;
		}
		// With no timeout, the dome stays indefinitely while BonusSpawner is non-null.
		while (BonusSpawner != null)
		{
			yield return null;
		}
		while (gameObject.GetComponent<UnityEngine.UI.Image>().color.a > 0)
		{
			if (!UnityEngine.Camera.main.GetComponent<GameManager>().GamePaused && !UnityEngine.Camera.main.GetComponent<GameManager>().GameOver)
			{
				// Alpha can land slightly below zero from float steps, which still ends the loop.
				float loweredAlpha = gameObject.GetComponent<UnityEngine.UI.Image>().color.a - (float)0.05;
				UnityEngine.Color loweredColor = gameObject.GetComponent<UnityEngine.UI.Image>().color;
				loweredColor.a = loweredAlpha;
				gameObject.GetComponent<UnityEngine.UI.Image>().color = loweredColor;
			}
			yield return null;
		}
		// Destroying the object also stops any ripple coroutine still running on it.
		UnityEngine.Object.Destroy(gameObject);
	}
}
