/*
 * A Unity UI circle fades its Image in from green, then runs a per-frame loop that spins it and
 * tints it green, orange or red as DestroyTimeRemaining falls, or grey in debug mode or during
 * CircleManager.TimeBreak. When the timer runs out or no child objects remain, it spawns one
 * notifier: a score gain if DestroyedCircles reached the starting child count, otherwise a red
 * "Missed" that resets the multiplier. Game state is read from and written to the GameManager on
 * the main camera, and game over destroys the object at once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

#pragma warning disable 219
#pragma warning disable 168

[System.Serializable]
public class SuperCircleManager : MonoBehaviour {
	/// <summary>
	/// Child count captured in Start and compared with DestroyedCircles to decide hit or miss.
	/// </summary>
	private  int InitCirclesAmount;
	
	internal  int DestroyedCircles;
	
	internal  float DestroyTimeRemaining;
	
	/// <summary>
	/// Stops a second notifier from spawning, because ManageCircle keeps looping until
	/// SpawnNotifier destroys the object.
	/// </summary>
	private  bool ShowNotifier;
	
	internal  int ReducedPartsScore;
	
	public IEnumerator Start (){
				InitCirclesAmount = transform.childCount;
				GetComponent<Image>().color = Color.green;
				Color C = GetComponent<Image>().color;
				C.a = 0;
				GetComponent<Image>().color = C;
				// Alpha rises 0.05 per frame, so the fade-in takes about 20 frames whatever the
				// frame time, and ManageCircle starts only after it.
				while (GetComponent<Image>().color.a < 1)
				{
					float NewAlpha = GetComponent<Image>().color.a + 0.05f;
					Color FadeColor = GetComponent<Image>().color;
					FadeColor.a = NewAlpha;
					GetComponent<Image>().color = FadeColor;
					{
						yield return null;
					}
				}
				StartCoroutine(ManageCircle());
	}
	
	public IEnumerator ManageCircle (){
				for(;;)
				{
					if(!Camera.main.GetComponent<GameManager>().GameOver)
					{
						if(!Camera.main.GetComponent<GameManager>().GamePaused)
						{
							transform.Rotate(Vector3.forward , 7 * Time.deltaTime);
							if(!Camera.main.GetComponent<GameManager>().DebugMode && !CircleManager.TimeBreak)
							{
								// Each band excludes both ends: 0.8 lerps to green, 0.5 to orange
								// and 0.2 to red, while exactly 1, 0.7 or 0.3, or anything above
								// 1, leaves the colour unchanged.
								if(!(DestroyTimeRemaining <= 0.7f) && !(DestroyTimeRemaining >= 1))
									GetComponent<Image>().color = Color.Lerp(GetComponent<Image>().color , new Color(0 , 1 , 0 , GetComponent<Image>().color.a) , 3 * Time.deltaTime);
								else if(!(DestroyTimeRemaining <= 0.3f) && !(DestroyTimeRemaining >= 0.7f))
									GetComponent<Image>().color = Color.Lerp(GetComponent<Image>().color , new Color(1 , 0.7f , 0 , GetComponent<Image>().color.a) , 3 * Time.deltaTime);
								else if(!(DestroyTimeRemaining <= 0) && !(DestroyTimeRemaining >= 0.3f))
									GetComponent<Image>().color = Color.Lerp(GetComponent<Image>().color , new Color(1 , 0 , 0 , GetComponent<Image>().color.a) , 3 * Time.deltaTime);
							}
							else
								GetComponent<Image>().color = Color.Lerp(GetComponent<Image>().color , new Color(0.47f , 0.47f , 0.47f , GetComponent<Image>().color.a) , 3 * Time.deltaTime);
							// Checked only while the game is unpaused, so a pause delays the
							// notifier.
							if((DestroyTimeRemaining <= 0) || (transform.childCount == 0))
								if(!ShowNotifier)
								{
									// Missed is true when fewer circles were destroyed than there
									// were children at start.
									StartCoroutine(SpawnNotifier(DestroyedCircles < InitCirclesAmount , GetComponent<RectTransform>().anchoredPosition));
									ShowNotifier = true;
								}
						}
					}
					else
						Destroy(gameObject);					
					{
						yield return null;
					}
				}
	}
	
	public IEnumerator SpawnNotifier (bool Missed , Vector3 Pos){
				Color Col = new  Color();
				if(!Missed)
					Col = new Color(0 , 0.39f , 1 , 1);
				else
					Col = Color.red;
				GameObject ScoreNotifier = (GameObject) Instantiate(Resources.Load("Prefabs/Notifier" , typeof(GameObject)) , Pos , Quaternion.identity);
				ScoreNotifier.transform.SetParent(GameObject.Find("ScoreNotifierContainer").transform , false);
				ScoreNotifier.GetComponent<Text>().color = Col;
				if(!Missed)
				{
					ScoreNotifier.GetComponent<NotifierManager>().NotifierValue = ("Score +" + ReducedPartsScore);
					// With ReducedPartsScore 10, multiplier 1.5 and Score 100, the result is 100 +
					// 20 × 1.5 = 130, truncated to int, while the notifier text shows only +10.
					Camera.main.GetComponent<GameManager>().Score = (int) (Camera.main.GetComponent<GameManager>().Score + (ReducedPartsScore * 2) * Camera.main.GetComponent<GameManager>().ScoreMultiplier);
					ReducedPartsScore = 0;
					Camera.main.GetComponent<GameManager>().ReducedSuperCircles += 1;
					Camera.main.GetComponent<GameManager>().ScoreMultiplier += Camera.main.GetComponent<GameManager>().ScoreMultiplierIncrement;
					Camera.main.GetComponent<GameManager>().ClickPower += -0.0001f;
				}
				else
				{
					CircleManager.MissedCircleSound();
					ScoreNotifier.GetComponent<NotifierManager>().NotifierValue = "Missed";
					Camera.main.GetComponent<GameManager>().ScoreMultiplier = Camera.main.GetComponent<GameManager>().InitScoreMultiplier;
				}
				while (GetComponent<Image>().color.a > 0)
				{
					float NewAlpha = GetComponent<Image>().color.a - 0.05f;
					Color FadeColor = GetComponent<Image>().color;
					FadeColor.a = NewAlpha;
					GetComponent<Image>().color = FadeColor;
					{
						yield return null;
					}
				}
				Destroy(gameObject);
	}
}
