/*
 * A UI bonus icon fades in, wanders and spins between random positions, then fades out and
 * destroys itself unless it is clicked first. A click plays a sound and, through MoveToSlot, docks
 * it in the first empty of Slot1 to Slot5, unless FindInstance finds a docked icon with the same
 * prefab name, in which case it fades out and is destroyed. Once docked, its name picks an effect
 * coroutine that sets a static value on CircleManager (or spawns a dome), drains the Image fill
 * while unpaused, then undoes the effect and destroys the icon. Enabled, set on docking, ends
 * ChangePos and the fade-out and switches Update from wandering to straightening.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class BonusManager : MonoBehaviour
{
	/// <summary>
	/// Matched as a substring against every name under BonusSlotsContainer in FindInstance.
	/// </summary>
	public string OriginalPrefabName;
	private Vector3 Pos;
	private Vector3 PreviousPos;
	private bool Enabled;
	/// <summary>
	/// Captured in Start and used as the resting size for the hover and press animation.
	/// </summary>
	internal Vector2 PreviousSize;
	internal bool MouseHover;
	/// <summary>
	/// Keeps BonusClicked from starting MoveToSlot more than once.
	/// </summary>
	private bool Clicked;

	public virtual void Start()
	{
		this.PreviousSize = this.GetComponent<RectTransform>().sizeDelta;
		Color color = this.GetComponent<Image>().color;
		// The icon starts fully transparent so that DestroyDelay can fade it in.
		color.a = 0;
		this.GetComponent<Image>().color = color;
		// Both coroutines keep running until Enabled is set.
		this.StartCoroutine_Auto(this.ChangePos());
		this.StartCoroutine_Auto(this.DestroyDelay());
	}

	public virtual void Update()
	{
		if (!Camera.main.GetComponent<GameManager>().GameOver)
		{
			if (!Camera.main.GetComponent<GameManager>().GamePaused)
			{
				if (!this.Enabled)
				{
					if (!Camera.main.GetComponent<GameManager>().DebugMode)
					{
						// In debug mode the icon stays in place but still rotates.
						this.GetComponent<RectTransform>().anchoredPosition = Vector2.MoveTowards(this.GetComponent<RectTransform>().anchoredPosition, this.Pos, 700 * Time.deltaTime);
					}
					this.transform.Rotate(-Vector3.forward * 30 * Time.deltaTime);
				}
				else
				{
					// This eases the raw quaternion z component, not an Euler angle, toward 0, so
					// the spin left over from wandering dies out after docking.
					float z = Mathf.Lerp(this.transform.rotation.z, 0, 5 * Time.deltaTime);
					Quaternion rotation = this.transform.rotation;
					rotation.z = z;
					this.transform.rotation = rotation;
				}
				if (this.MouseHover == true)
				{
					// While the icon is held, it grows at 150 units a second toward PreviousSize
					// plus 10 by 10; for example, 100x100 reaches 110x110 in about 0.07 s.
					if (Input.GetButton("Fire1") || Input.GetButton("Fire2"))
					{
						this.GetComponent<RectTransform>().sizeDelta = Vector2.MoveTowards(this.GetComponent<RectTransform>().sizeDelta, this.PreviousSize + new Vector2(10, 10), 150 * Time.deltaTime);
					}
					else
					{
						this.GetComponent<RectTransform>().sizeDelta = Vector2.MoveTowards(this.GetComponent<RectTransform>().sizeDelta, this.PreviousSize, 150 * Time.deltaTime);
					}
				}
				else
				{
					this.GetComponent<RectTransform>().sizeDelta = Vector2.MoveTowards(this.GetComponent<RectTransform>().sizeDelta, this.PreviousSize, 150 * Time.deltaTime);
				}
			}
		}
		else if (!this.transform.parent.name.Contains("Slot"))
		{
			Destroy(this.gameObject);
		}
		else
		{
			this.GetComponent<Image>().fillAmount = 0;
		}
	}

	public virtual System.Collections.IEnumerator ChangePos()
	{
		while (!this.Enabled)
		{
			if (!this.Enabled)
			{
				// The delay is a float, so the count loop waits its ceiling in frames: 37.4 runs i
				// from 0 to 37, which is 38 frames.
				float ChangePosDelay = Random.Range(1f, 100);
				// Pos is re-rolled each frame until it lies at least 50 units from the last
				// target; both start at zero, so at least one roll always happens.
				while (Vector3.Distance(this.Pos, this.PreviousPos) < 50)
				{
					this.Pos = (Vector3)GameManager.GetProbability(3);
					yield return null;
				}
				int i = 0;
				while (i < ChangePosDelay)
				{
					yield return null;
					i++;
				}
				this.PreviousPos = this.Pos;
			}
		}
	}

	public virtual System.Collections.IEnumerator DestroyDelay()
	{
		// The fade-in adds 0.05 a frame whether or not the game is paused, so it goes from 0 to 1
		// in 20 frames.
		while (!(this.GetComponent<Image>().color.a >= 1) && !this.Enabled)
		{
			Color color = this.GetComponent<Image>().color;
			color.a = this.GetComponent<Image>().color.a + 0.05f;
			this.GetComponent<Image>().color = color;
			yield return null;
		}
		// The fade-out counts frames rather than time: 0.005 per unpaused, non-debug frame takes
		// 200 such frames to go from 1 to 0.
		while (!(this.GetComponent<Image>().color.a <= 0) && !this.Enabled)
		{
			if (!Camera.main.GetComponent<GameManager>().GamePaused)
			{
				if (!Camera.main.GetComponent<GameManager>().DebugMode)
				{
					Color color = this.GetComponent<Image>().color;
					color.a = this.GetComponent<Image>().color.a - 0.005f;
					this.GetComponent<Image>().color = color;
				}
			}
			yield return null;
		}
		// If the icon was docked partway through a fade, its alpha is restored to full instead of
		// the icon being destroyed.
		if (!this.Enabled)
		{
			Destroy(this.gameObject);
		}
		else
		{
			Color color = this.GetComponent<Image>().color;
			color.a = 1;
			this.GetComponent<Image>().color = color;
		}
	}

	public virtual void MouseEnter()
	{
		this.MouseHover = true;
	}

	public virtual void MouseExit()
	{
		this.MouseHover = false;
	}

	public virtual void BonusClicked()
	{
		if (!this.Clicked)
		{
			if (!Camera.main.GetComponent<GameManager>().GamePaused)
			{
				GameObject.Find("EffectsSound").GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Sounds/Effects/Bonus", typeof(AudioClip)));
				this.StartCoroutine_Auto(this.MoveToSlot());
				this.Clicked = true;
			}
		}
	}

	public virtual System.Collections.IEnumerator MoveToSlot()
	{
		GameObject SlotFree = null;
		int SlotChecked = 0;
		// SlotChecked counts the slots passed before the free one, because break skips the
		// increment. It is 0 to 4 for Slot1 to Slot5 and 5 when none is empty; for example, if
		// Slot1 and Slot2 are full, it is 2.
		for (int i = 1; i <= 5; SlotChecked++, i++)
		{
			if (GameObject.Find("Slot" + i).transform.childCount == 0)
			{
				SlotFree = GameObject.Find("Slot" + i);
				break;
			}
		}
		if (!this.FindInstance())
		{
			if (SlotChecked < 5)
			{
				this.Enabled = true;
				// worldPositionStays is true, so the icon keeps its screen spot and then glides to
				// the slot centre at 500 units a second.
				this.transform.SetParent(SlotFree.transform, true);
				while (this.GetComponent<RectTransform>().anchoredPosition != new Vector2(0, 0))
				{
					this.GetComponent<RectTransform>().anchoredPosition = Vector2.MoveTowards(this.GetComponent<RectTransform>().anchoredPosition, new Vector2(0, 0), 500 * Time.deltaTime);
					yield return null;
				}
				// The name chooses the effect; a name that matches none of these docks with no
				// effect.
				if (this.transform.name.Contains("BonusIncrementReducingCircles"))
				{
					this.StartCoroutine_Auto(this.IncrementReducingCircles());
				}
				else if (this.transform.name.Contains("BonusIncrementLifeCircles"))
				{
					this.StartCoroutine_Auto(this.IncrementLifeCircles());
				}
				else if (this.transform.name.Contains("BonusTimeBreak"))
				{
					this.StartCoroutine_Auto(this.TimeBreak());
				}
				else if (this.transform.name.Contains("BonusDome"))
				{
					this.StartCoroutine_Auto(this.Dome());
				}
			}
			else
			{
				this.Clicked = false;
			}
		}
		else
		{
			// For a duplicate, a fade of 0.05 a frame empties full alpha in 20 frames, and then
			// the icon is removed.
			while (this.GetComponent<Image>().color.a > 0)
			{
				Color color = this.GetComponent<Image>().color;
				color.a = this.GetComponent<Image>().color.a - 0.05f;
				this.GetComponent<Image>().color = color;
				yield return null;
			}
			Destroy(this.gameObject);
		}
		SlotChecked = 0;
	}

	public virtual bool FindInstance()
	{
		// This returns on the first name match only, and gives true only when that match's parent
		// name contains "Slot".
		foreach (Transform child in GameObject.Find("BonusSlotsContainer").GetComponentsInChildren(typeof(Transform)))
		{
			if (child.name.Contains(this.OriginalPrefabName))
			{
				return child.transform.parent.name.Contains("Slot");
			}
		}
		return false;
	}

	public virtual System.Collections.IEnumerator IncrementReducingCircles()
	{
		// The int cast makes the size bonus a whole number, applied equally on both axes.
		float RandomAdditionalValue = (int)GameManager.GetProbability(8);
		CircleManager.NewCircleSizeBonusValue = new Vector2(RandomAdditionalValue, RandomAdditionalValue);
		// The gauge drains by ReduceLifeBonusPower a frame at 60 frames a second, scaled by
		// deltaTime: at 0.002 it lasts 500 unpaused frames, about 8 seconds at any frame rate.
		while (this.GetComponent<Image>().fillAmount > 0)
		{
			if (!Camera.main.GetComponent<GameManager>().DebugMode)
			{
				if (!Camera.main.GetComponent<GameManager>().GamePaused)
				{
					this.GetComponent<Image>().fillAmount = this.GetComponent<Image>().fillAmount - Camera.main.GetComponent<GameManager>().ReduceLifeBonusPower * 60 * Time.deltaTime;
				}
			}
			yield return null;
		}
		// The static bonus is reset only after the gauge empties, so the effect lasts exactly as
		// long as the drain.
		CircleManager.NewCircleSizeBonusValue = new Vector2(0, 0);
		Destroy(this.gameObject);
	}

	public virtual System.Collections.IEnumerator IncrementLifeCircles()
	{
		CircleManager.DestroyCirclesSpeedBonusValue = (float)GameManager.GetProbability(9);
		while (this.GetComponent<Image>().fillAmount > 0)
		{
			if (!Camera.main.GetComponent<GameManager>().DebugMode)
			{
				if (!Camera.main.GetComponent<GameManager>().GamePaused)
				{
					this.GetComponent<Image>().fillAmount = this.GetComponent<Image>().fillAmount - Camera.main.GetComponent<GameManager>().ReduceLifeBonusPower * 60 * Time.deltaTime;
				}
			}
			yield return null;
		}
		CircleManager.DestroyCirclesSpeedBonusValue = 0;
		Destroy(this.gameObject);
	}

	public virtual System.Collections.IEnumerator TimeBreak()
	{
		CircleManager.TimeBreak = true;
		while (this.GetComponent<Image>().fillAmount > 0)
		{
			if (!Camera.main.GetComponent<GameManager>().DebugMode)
			{
				if (!Camera.main.GetComponent<GameManager>().GamePaused)
				{
					this.GetComponent<Image>().fillAmount = this.GetComponent<Image>().fillAmount - Camera.main.GetComponent<GameManager>().ReduceLifeBonusPower * 60 * Time.deltaTime;
				}
			}
			yield return null;
		}
		CircleManager.TimeBreak = false;
		Destroy(this.gameObject);
	}

	public virtual System.Collections.IEnumerator Dome()
	{
		// The dome is spawned at the cursor, 10 units in front of the camera, with the icon's
		// rotation.
		GameObject ObjDome = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/Bonus-Malus/SceneObjects/Dome", typeof(GameObject)),
			Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10)),
			this.transform.rotation);
		float RandomSize = Random.Range(Camera.main.GetComponent<GameManager>().MinDomeRange,
			Camera.main.GetComponent<GameManager>().MaxDomeRange);
		ObjDome.GetComponent<RectTransform>().sizeDelta = new Vector2(RandomSize, RandomSize);
		// Sibling index 0 draws the dome behind every other Canvas child.
		ObjDome.transform.SetParent(GameObject.Find("Canvas").transform, false);
		ObjDome.transform.SetSiblingIndex(0);
		// These static references give CircleManager and DomeManager access to the live dome and
		// to the icon that spawned it.
		CircleManager.ObjDome = ObjDome;
		DomeManager.BonusSpawner = this.gameObject;
		while (this.GetComponent<Image>().fillAmount > 0)
		{
			if (!Camera.main.GetComponent<GameManager>().DebugMode)
			{
				if (!Camera.main.GetComponent<GameManager>().GamePaused)
				{
					this.GetComponent<Image>().fillAmount = this.GetComponent<Image>().fillAmount - Camera.main.GetComponent<GameManager>().ReduceLifeBonusPower * 60 * Time.deltaTime;
				}
			}
			yield return null;
		}
		// The dome is destroyed together with the icon once the gauge is empty.
		Destroy(ObjDome);
		Destroy(this.gameObject);
	}
}
