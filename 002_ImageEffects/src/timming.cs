using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// This Script calculate the time text for min and sec whichis calculated by per second
/// </summary>
public class timming : MonoBehaviour
{
    public Text textTime;
    public float count = 100;
    float minutes;
    float seconds;
    float milliseconds;
    public static int calculated_time;
    bool fail;

    #region Unity CallBacks

    // Use this for initialization
    void Start ()
    {
		//By this methd we show the according time as per lvel selection
		if (PlayerPrefs.GetInt ("levelNumber") == 5) 
		{
			// Level 5 runs for 302 seconds; every other level uses the count set in the Inspector,
			// 100 by default.
			count = 302f;
		}
        textTime.text += " " + count;
  
    }
	
	// Update is called once per frame
	void Update ()
    {
        count -= Time.deltaTime;
		//By this method we actually set the value for text time
		calculated_time = (int)count;
        textTime.text = CalculateTime();

		//By this methd we give the time fial to the suer if or no
		if (calculated_time <= 0 && fail == false)
        {
            Debug.Log("Fail for TIME");
            fail = true;
            MySoundManager.Instance.LevelFailSound();
            // The time-out takes 2000 from the stored total cash with no lower limit, so the total
            // can drop below zero.
            PlayerPrefs.SetInt("PlayerTotalCash", PlayerPrefs.GetInt("PlayerTotalCash") - 2000);
            if (GameManager.Instance.levelCash <= 0)
                GameManager.Instance.levelCash = 0;

            GamePlayValues.isLevelFailed = true;
            Time.timeScale = 0;
        }
	}
		#endregion

		 string CalculateTime()
        {
            // For example, count 125.37 gives 02:05:37 as minutes, seconds and hundredths.
            minutes = Mathf.Floor(count / 60);
            seconds = (int)(count) % 60;
            milliseconds = (int)(count * 100f) % 100;
            return string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, milliseconds);
        }

     
}
