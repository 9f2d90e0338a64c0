/*
 * Runs one boss made of child "Circle" images that spin while the game is unpaused. Start collects
 * the circles, makes them transparent and fills the shared timer image, then starts ScaleAlpha and
 * ColorCycle. ScaleAlpha fades the circles in, drains the timer, fades them out, costs a boss-rush
 * life and sets AllowDestroyObj. Update tints the timer by its fill level and destroys the boss
 * once it has no children or that flag is set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BossManager : MonoBehaviour
{
	private GameObject FillTimeDestroyInternalFrame;

	/// <summary>
	/// Start writes each found circle into the last slot and then grows the array, so the last slot
	/// stays empty and loops stop at Length - 1; three circles give length 4.
	/// </summary>
	private GameObject[] BossCircles = new GameObject[1];

	private bool AllowDestroyObj = false;

	public virtual System.Collections.IEnumerator Start()
	{
		FillTimeDestroyInternalFrame = GameObject.Find("TimeDestroyInternalFrame").transform.FindChild("Fill").gameObject;
		// GetComponentsInChildren also returns this object's own transform, so it is collected too
		// if its name contains "Circle".
		foreach ( Transform Child  in this.GetComponentsInChildren( typeof(Transform))) {
			if (Child.name.Contains("Circle")) {
				BossCircles[BossCircles.Length - 1] = Child.gameObject;
				System.Array.Resize(ref BossCircles, BossCircles.Length + 1);
			}
		}
		{
			// Alphas start at zero so that ScaleAlpha can fade the circles in.
			for( int i = 0; i < BossCircles.Length - 1; i++ )
			{
				Color color  = BossCircles[i].GetComponent<UnityEngine.UI.Image>().color;
				 color.a = 0;
				BossCircles[i].GetComponent<UnityEngine.UI.Image>().color = color;
			}
		}
		// Fill rises 0.05 per frame, about twenty frames from empty, and the coroutines start only
		// after it is full.
		while (FillTimeDestroyInternalFrame.GetComponent<UnityEngine.UI.Image>().fillAmount < 1) {
			FillTimeDestroyInternalFrame.GetComponent<UnityEngine.UI.Image>().fillAmount += 0.05f;
			yield return null;}

		// ColorCycle is started by name so that StopCoroutine("ColorCycle") in ScaleAlpha can stop
		// it.
		this.StartCoroutine_Auto(ScaleAlpha()); this.StartCoroutine("ColorCycle");
		yield break;
	}

	public virtual void Update()
	{
		if (Camera.main.GetComponent<GameManager>().GameOver == true) {
			GameObject.Destroy(gameObject);
		}

		if (Camera.main.GetComponent<GameManager>().GamePaused == false) {
			transform.Rotate(-Vector3.forward * 5 * Time.deltaTime);
		}

		// The bounds are exclusive, so at exactly 0.3, 0.7 or 1 the colour is left as it is; the
		// alpha is kept.
		if (FillTimeDestroyInternalFrame.GetComponent<UnityEngine.UI.Image>().fillAmount > 0.7f && FillTimeDestroyInternalFrame.GetComponent<UnityEngine.UI.Image>().fillAmount < 1) {
			FillTimeDestroyInternalFrame.GetComponent<UnityEngine.UI.Image>().color = Color.Lerp( FillTimeDestroyInternalFrame.GetComponent<UnityEngine.UI.Image>().color, new Color( 0, 1, 0, FillTimeDestroyInternalFrame.GetComponent<UnityEngine.UI.Image>().color.a), 3 * Time.deltaTime);
		} else {
			if (FillTimeDestroyInternalFrame.GetComponent<UnityEngine.UI.Image>().fillAmount > 0.3f && FillTimeDestroyInternalFrame.GetComponent<UnityEngine.UI.Image>().fillAmount < 0.7f) {
				FillTimeDestroyInternalFrame.GetComponent<UnityEngine.UI.Image>().color = Color.Lerp( FillTimeDestroyInternalFrame.GetComponent<UnityEngine.UI.Image>().color, new Color( 1, 0.7f, 0, FillTimeDestroyInternalFrame.GetComponent<UnityEngine.UI.Image>().color.a), 3 * Time.deltaTime);
			} else {
				if (FillTimeDestroyInternalFrame.GetComponent<UnityEngine.UI.Image>().fillAmount > 0 && FillTimeDestroyInternalFrame.GetComponent<UnityEngine.UI.Image>().fillAmount < 0.3f) {
					FillTimeDestroyInternalFrame.GetComponent<UnityEngine.UI.Image>().color = Color.Lerp( FillTimeDestroyInternalFrame.GetComponent<UnityEngine.UI.Image>().color, new Color( 1, 0, 0, FillTimeDestroyInternalFrame.GetComponent<UnityEngine.UI.Image>().color.a), 3 * Time.deltaTime);
				}
			}
		}

		// Only the childless case adds to BossDestroyed; the timeout flag destroys the boss
		// without counting it.
		if (transform.childCount == 0 || AllowDestroyObj) {
			GameObject.Destroy(gameObject);
			if (AllowDestroyObj == false) Camera.main.GetComponent<GameManager>().BossDestroyed++;
		}

		// This runs in the same frame as the destroy above, so clearing every child also grants a
		// life, capped at MaxBossRushLives.
		if (transform.childCount == 0 && Camera.main.GetComponent<GameManager>().BossRushLives < Camera.main.GetComponent<GameManager>().MaxBossRushLives) {
			Camera.main.GetComponent<GameManager>().BossRushLives++;
		}

	}

	public virtual System.Collections.IEnumerator ScaleAlpha()
	{
		int ObjectsChecked = 0;
		int  i = 0;
		// ObjectsChecked is not reset between passes, so the loop ends once the count of
		// full-alpha sightings, summed over frames, reaches the number of circles.
		while (( ObjectsChecked < BossCircles.Length - 1)) {

			for( i = 0; i < BossCircles.Length - 1; i++ )
			{
				if (BossCircles[i] != null) {
					if (BossCircles[i].GetComponent<UnityEngine.UI.Image>().color.a < 1) {
						float NewAlpha  = (float)(BossCircles[i].GetComponent<UnityEngine.UI.Image>().color.a + 0.05);
						Color FadeColor  = BossCircles[i].GetComponent<UnityEngine.UI.Image>().color;
						 FadeColor.a = NewAlpha;
						BossCircles[i].GetComponent<UnityEngine.UI.Image>().color = FadeColor;
					}
					else {
						 ObjectsChecked += 1;
					}
				}
			}

			yield return null;
		}
		ObjectsChecked = 0;
		// Drains at ReduceLifeBossPower per second and is frozen while the game is paused.
		while (GameObject.Find("TimeDestroyInternalFrame").transform.FindChild("Fill").GetComponent<UnityEngine.UI.Image>().fillAmount > 0) {
			if (!Camera.main.GetComponent<GameManager>().GamePaused) GameObject.Find("TimeDestroyInternalFrame").transform.FindChild("Fill").GetComponent<UnityEngine.UI.Image>().fillAmount -= Camera.main.GetComponent<GameManager>().ReduceLifeBossPower * Time.deltaTime;

			yield return null;
		}

		// Stopped first so that it no longer recolours the circles while they fade out.
		StopCoroutine("ColorCycle");
		while (ObjectsChecked < BossCircles.Length - 1) {

			for( i = 0; i < BossCircles.Length - 1; i++ )
			{
				if (BossCircles[i] != null) {
					if (BossCircles[i].GetComponent<UnityEngine.UI.Image>().color.a > 0) {
						float NewAlpha  = (float)(BossCircles[i].GetComponent<UnityEngine.UI.Image>().color.a - 0.05);
						Color FadeColor  = BossCircles[i].GetComponent<UnityEngine.UI.Image>().color;
						 FadeColor.a = NewAlpha;
						BossCircles[i].GetComponent<UnityEngine.UI.Image>().color = FadeColor;
					}
					else {
						 ObjectsChecked += 1;
					}
				}
			}

			yield return null;
		}

		// Losing the timer costs a life, and the flag makes Update destroy the boss on its next
		// run.
		Camera.main.GetComponent<GameManager>().BossRushLives--;
		AllowDestroyObj = true;
		yield break;
	}

	public virtual System.Collections.IEnumerator ColorCycle()
	{
		// Never ends by itself; only StopCoroutine or destroying the object ends it.
		while (true) {
			for( int i = 0; i < BossCircles.Length - 1; i++ )
			{
				// Circles are looked up by the name "Circle" plus the index, so a missing name is
				// skipped.
				if (transform.FindChild("Circle" + i) != null) transform.FindChild("Circle" + i).GetComponent<UnityEngine.UI.Image>().color = Color.cyan;
				while (Camera.main.GetComponent<GameManager>().GamePaused == true) {
					yield return null;
				}

				// Each circle stays cyan for seven frames plus any paused time, then turns black
				// before the next one lights up.
				for( int j = 0; j < 7; j++ )
				{
					yield return null;
				}

				if (transform.FindChild("Circle" + i) != null) transform.FindChild("Circle" + i).GetComponent<UnityEngine.UI.Image>().color = Color.black;
			}
			yield return null;
		}
	}
}
