/*
 * Runs level setup and goal tracking for a five-level driving game. Start reads the saved
 * "levelNumber" and "VehicleId" from PlayerPrefs, turns on the matching level and player vehicle,
 * and picks the HUD counters and RCC behavior for that level. Update then checks the current
 * level's goal every frame: drift frames on level 4, wrecked cars and boxes on levels 2 and 5, and
 * boxes plus an air-time flag on level 3. A met goal adds 5000 to "PlayerTotalCash" and sets
 * GamePlayValues.islevelCompleted, either at once or through a method invoked three seconds later.
 * DestroyVehicle and AddLiveAirTimeToTotal are public hooks that feed these counters.
 */
#region Namespaces

using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;

using UnityEngine.SceneManagement;

#endregion







public class GameManager : MonoBehaviour


{



    #region Variables  

    /// <summary>
    /// Shown on the HUD as "$" plus the value at the end of each Update, which clamps negatives to
    /// zero. Level 4 overwrites it with the drift total.
    /// </summary>
    public int levelCash;

    public Text level_Num;

    public Text level_box_count;

    public Text level_Car_count;

    public GameObject level_Car_count_Image;

    public GameObject level_Box_count_Image;

    public GameObject rewarded_video_panel;

    public GameObject objective_panel;

    public GameObject loadingscreen;

    public int level_1_boxes;

    public int level_1_enemy;

    public int level_2_boxes = 5;

    public int level_2_enemy = 2;

    public int level_3_boxes;

    public int level_3_enemy;

    public int level_4_boxes;

    public int level_4_enemy;

    public int level_5_boxes = 5;

    public int level_5_enemy;

    public GameObject Simple_AI_vehicle_parent;

    public GameObject AI_vehicle_parent;

    public GameObject Player_vehicle_parent;

    public GameObject level_parent;

    private bool isDriftingStunt = true;

    /// <summary>
    /// Grown each frame by ForAirTimeCalculations and moved into totalAirTime by
    /// AddLiveAirTimeToTotal.
    /// </summary>
    float liveAirTime;

    public float totalAirTime;

    public Text totalAirTimeText;

    public Text liveAirTimeText;

    public GameObject totalAirImage;

    public GameObject totalDriftImage;

    public Text GamePlay_Score_Text;

    public Text paused_Total_Score_Text;

    public Text failed_Total_Score_Text;

  public Text complete_Total_Score_Text;

  public Text paused_Level_Score_Text;

  public Text failed_Level_Score_Text;

  public Text complete_Level_Score_Text;

  public int box_count;

  public int destry_car_count;

  GameObject instantiated_Dummy_Vehicle;

  public GameObject dummy_Vehicle;

  public GameObject destroy_particle;

  bool isDriftStunt_Done;

  /// <summary>
  /// Level 5 air goal flag. Update clears it when it schedules Level5Complete, and
  /// AddLiveAirTimeToTotal sets it again on each call while the total stays at 500 or more.
  /// </summary>
  bool isAIrStunt_Done = false;

  /// <summary>
  /// Level 3 air goal flag. Once set it stays true, and Update's level 3 goal check needs it.
  /// </summary>
  bool isAIrStunt_Done_level_3 = false;

  int driftFrameCount;

  /// <summary>
  /// Stays false until Level4Loaded runs three seconds after Start, so drifting in the first
  /// seconds scores nothing.
  /// </summary>
  bool isLevel4Loaded;

  /// <summary>
  /// Score of the current drift. It is added to totalDriftScore on the first non-drifting frame and
  /// then zeroed, so later frames add 0.
  /// </summary>
  double driftscore_count;

  double totalDriftScore = 0.0;



  public Text Drift_Score_Text;

  public Text Drift_Total_Score_Text;

  public GameObject player_Vehicle;

  public RCC_Settings RCCSettings { get { return RCC_Settings.Instance; } }



    private static GameManager _instance;

    /// <summary>
    /// Returns the component set in Awake. If it is read before any Awake, it creates a GameObject
    /// named "GameManager" and adds a new component to it.
    /// </summary>
    public static GameManager Instance

    {

        get

        {

            if (_instance == null)

            {

                GameObject container = new GameObject("GameManager");

                _instance = container.AddComponent<GameManager>();
            }

            return _instance;
        }
    }

    void Awake()
    {
        // The last GameManager to wake becomes Instance, replacing any earlier one.
        _instance = this;
    }

    #endregion



    #region Builtin Methods  

    void Start()
    {

        level_box_count.text = box_count.ToString();

       
        // The saved level number counts from 1 while children count from 0, so level 3 turns on
        // child index 2. The key must be saved as 1 or higher before this scene starts.
        level_parent.transform.GetChild(PlayerPrefs.GetInt("levelNumber") - 1).gameObject.SetActive(true);

        // "VehicleId" is used directly as a child index from 0.
        Player_vehicle_parent.transform.GetChild(PlayerPrefs.GetInt("VehicleId")).gameObject.SetActive(true);

       player_Vehicle = Player_vehicle_parent.transform.GetChild(PlayerPrefs.GetInt("VehicleId")).gameObject;

        // Each level block picks which HUD counters show and the RCC behavior. Only level 4 uses
        // Drift behavior.
        if (PlayerPrefs.GetInt("levelNumber") == 1)
        {
            level_Box_count_Image.SetActive(true);
            level_Car_count_Image.SetActive(false);
            RCCSettings.behaviorType = RCC_Settings.BehaviorType.Fun;
        }

        if (PlayerPrefs.GetInt("levelNumber") == 2)
        {
            level_Car_count_Image.SetActive(true);
            level_Box_count_Image.SetActive(true);
            destry_car_count = 0;
            level_Car_count.text = string.Empty;
            RCCSettings.behaviorType = RCC_Settings.BehaviorType.Fun;
        }

        if (PlayerPrefs.GetInt("levelNumber") == 3)
        {
            level_Box_count_Image.SetActive(true);
            level_Car_count_Image.SetActive(false);
            totalAirImage.SetActive(true);
            GameManager.Instance.box_count = 0;
            totalAirTime = 0;
            isAIrStunt_Done_level_3 = false;
            RCCSettings.behaviorType = RCC_Settings.BehaviorType.Fun;
        }

        if (PlayerPrefs.GetInt("levelNumber") == 4)
        {
          level_Box_count_Image.SetActive(false);
          level_Car_count_Image.SetActive(false);
          totalDriftImage.SetActive(true);
          RCCSettings.behaviorType = RCC_Settings.BehaviorType.Drift;
          // Called by name, so renaming Level4Loaded would silently stop drift scoring.
          Invoke("Level4Loaded", 3);
      }

      if (PlayerPrefs.GetInt("levelNumber") == 5)
      {
        level_Box_count_Image.SetActive(true);
        level_Car_count_Image.SetActive(true);
        RCCSettings.behaviorType = RCC_Settings.BehaviorType.Fun;
        GameManager.Instance.box_count = 0;
        totalDriftImage.SetActive(false);
        liveAirTime = 0;
        totalAirTime = 0;
        totalAirTimeText.text = string.Empty;
        liveAirTimeText.text = string.Empty;
        totalAirImage.SetActive(true);
        driftFrameCount = 0;
      }

      level_Num.text = PlayerPrefs.GetInt("levelNumber").ToString();
    }
    void Update()
    {

    if (PlayerPrefs.GetInt("levelNumber") == 4)
    {
      // While drifting, the score is the count of drifting frames. driftFrameCount++ yields the old
      // value, so four frames show 0, 1, 2, 3.
      if (player_Vehicle.transform.GetComponent<RCC_CarControllerV3>().driftingNow && isLevel4Loaded)
      {
        driftscore_count = driftFrameCount++;
        Drift_Score_Text.text = driftscore_count.ToString();
      }
      else if (!player_Vehicle.transform.GetComponent<RCC_CarControllerV3>().driftingNow && isLevel4Loaded)
      {
        // Only the last frame's value is added. A four-frame drift adds 3, so a drift of N frames
        // adds N - 1.
        totalDriftScore = totalDriftScore + driftscore_count;
        Drift_Total_Score_Text.text = totalDriftScore.ToString();

        // Level 4's goal is a total drift score of 1000. isDriftStunt_Done makes it pay once, as
        // later non-drifting frames still see the same total.
        if (totalDriftScore >= 1000 && !isDriftStunt_Done)
        {
          isDriftStunt_Done = true;
          MySoundManager.Instance.LevelCompleteSound();

          PlayerPrefs.SetInt("PlayerTotalCash", PlayerPrefs.GetInt("PlayerTotalCash") + 5000);
          // The HUD cash readout then shows the drift total.
          Instance.levelCash = (int)totalDriftScore;

          GamePlayValues.islevelCompleted = true;
        }

        Drift_Score_Text.text = string.Empty;
        driftscore_count = 0;
        driftFrameCount = 0;
      }

    }

    // Level 2 needs two wrecked cars and five boxes. Completion is scheduled once and runs three
    // seconds later.
    if (destry_car_count >= 2 && PlayerPrefs.GetInt("levelNumber") == 2 && GameManager.Instance.box_count >= 5 && !IsInvoking("level2Complete"))
    {
      Invoke("level2Complete", 3);

    }

    if (PlayerPrefs.GetInt("levelNumber") == 3 && GameManager.Instance.box_count >= 5 && isAIrStunt_Done_level_3)
    {
      Invoke("level3Complete", 3);

    }

    // Clearing the flag first means this block schedules Level5Complete once for each time
    // AddLiveAirTimeToTotal sets the flag.
    if (destry_car_count >= 2 && PlayerPrefs.GetInt("levelNumber") == 5 && isAIrStunt_Done && GameManager.Instance.box_count >= 5)
    {
      isAIrStunt_Done = false;

      Invoke("Level5Complete", 3);

    }

    // Zero or negative cash is stored as 0 and shown as "$00".
    if (GameManager.Instance.levelCash <= 0)
    {

      GameManager.Instance.levelCash = 0;
      GamePlay_Score_Text.text = "$00";
    }
    else
    {
      GamePlay_Score_Text.text = "$" + GameManager.Instance.levelCash.ToString();
    }


  }

  /// <summary>
  /// Hides the enemy instead of destroying it and puts a dummy wreck and a particle effect at its
  /// position and rotation. It then adds to the wrecked-car count that the level 2 and level 5
  /// goals read.
  /// </summary>
  public void DestroyVehicle(GameObject enemy_vehicle)
  {

    enemy_vehicle.SetActive(false);

    instantiated_Dummy_Vehicle = Instantiate(dummy_Vehicle, enemy_vehicle.transform.position, enemy_vehicle.transform.rotation);

    Instantiate(destroy_particle, enemy_vehicle.transform.position, enemy_vehicle.transform.rotation);

    destry_car_count++;

    level_Car_count.text = destry_car_count.ToString();

    // Acceleration mode ignores the dummy's mass. Applied for one physics step of 0.02 s, it adds
    // about 20 units per second of upward speed.
    instantiated_Dummy_Vehicle.GetComponent<Rigidbody>().AddForce(Vector3.up * 1000f, ForceMode.Acceleration);

  }

  private void level2Complete()
  {
    MySoundManager.Instance.LevelCompleteSound();

    PlayerPrefs.SetInt("PlayerTotalCash", PlayerPrefs.GetInt("PlayerTotalCash") + 5000);

    GamePlayValues.islevelCompleted = true;

  }

  /// <summary>
  /// Level 3's cash bonus is paid in AddLiveAirTimeToTotal when the air goal is met, not here.
  /// </summary>
  private void level3Complete()
  {

    GamePlayValues.islevelCompleted = true;

  }

  /// <summary>
  /// Each frame adds Time.timeScale, so at normal speed it counts frames, not seconds. For example,
  /// three frames at a timeScale of 0.5 give 1.5. The loop never exits by itself; it ends only when
  /// it is stopped or its object is disabled or destroyed.
  /// </summary>
  IEnumerator ForAirTimeCalculations()
  {
    liveAirTime = 0;

    while (true)
    {
      liveAirTime = liveAirTime + Time.timeScale;
      // Rounds to two decimals: 1.234 becomes 123.4, then 123, then 1.23.
      liveAirTime = liveAirTime * 100f;
      liveAirTime = Mathf.Round(liveAirTime);
      liveAirTime = liveAirTime / 100f;

      liveAirTimeText.text = string.Empty + liveAirTime + " s";

      yield return null;
    }
  }

  /// <summary>
  /// Adds the finished jump's live time to the total. Levels 3 and 5 set their air goal once the
  /// total reaches 500; level 3 pays its bonus only the first time.
  /// </summary>
  public void AddLiveAirTimeToTotal()
  {

    totalAirTime = totalAirTime + liveAirTime;
    // Cleared once counted, so a later flip or landing with no new jump adds nothing.
    liveAirTime = 0;

    totalAirTimeText.text = string.Empty + totalAirTime + " s";



    if (totalAirTime >= 500f && PlayerPrefs.GetInt("levelNumber") == 3 && !isAIrStunt_Done_level_3)
    {
      MySoundManager.Instance.LevelCompleteSound();
      PlayerPrefs.SetInt("PlayerTotalCash", PlayerPrefs.GetInt("PlayerTotalCash") + 5000);
      totalAirImage.SetActive(false);
      isAIrStunt_Done_level_3 = true;
    }

    // This runs on every call while the total is 500 or more, which re-arms level 5's completion
    // after Update clears the flag.
    if (totalAirTime >= 500f && PlayerPrefs.GetInt("levelNumber") == 5)
    {
      totalDriftImage.SetActive(false);
      totalAirImage.SetActive(false);
      isAIrStunt_Done = true;
    }

  }

  void Level5Complete()
  {
    MySoundManager.Instance.LevelCompleteSound();

    PlayerPrefs.SetInt("PlayerTotalCash", PlayerPrefs.GetInt("PlayerTotalCash") + 5000);

    GamePlayValues.islevelCompleted = true;


  }



  /// <summary>
  /// Invoked by name from Start for level 4.
  /// </summary>
  void Level4Loaded()
  {

    isLevel4Loaded = true;

  }

  /// <summary>
  /// Hides the rewarded video panel and marks the level as failed through GamePlayValues.
  /// </summary>
  public void CrossByRewarded()
  {
    rewarded_video_panel.SetActive(false);
    GamePlayValues.isLevelFailed = true;

  }

  /// <summary>
  /// After 10 seconds, gives the "AI" tag to the first of the first four children tagged
  /// "SimpleAI". At most one vehicle changes per call. The parent needs four children unless a
  /// match comes sooner.
  /// </summary>
  IEnumerator WaitAndAttackByAI1()
  {

    yield return new WaitForSeconds(10);

    for (int i = 0; i < 4; i++)
    {
      if (Simple_AI_vehicle_parent.transform.GetChild(i).transform.tag == "SimpleAI")
      {
        Simple_AI_vehicle_parent.transform.GetChild(i).transform.tag = "AI";
        break;
      }
    }

  }

  /// <summary>
  /// Same as WaitAndAttackByAI1, but after 15 seconds.
  /// </summary>
  IEnumerator WaitAndAttackByAI2()
  {

    yield return new WaitForSeconds(15);

    for (int i = 0; i < 4; i++)
    {
      if (Simple_AI_vehicle_parent.transform.GetChild(i).transform.tag == "SimpleAI")
      {
        Simple_AI_vehicle_parent.transform.GetChild(i).transform.tag = "AI";
        break;
      }
    }

  }

  /// <summary>
  /// Same as WaitAndAttackByAI1, but after 20 seconds.
  /// </summary>
  IEnumerator WaitAndAttackByAI3()
  {

    yield return new WaitForSeconds(20);

    for (int i = 0; i < 4; i++)
    {
      if (Simple_AI_vehicle_parent.transform.GetChild(i).transform.tag == "SimpleAI")
      {
        Simple_AI_vehicle_parent.transform.GetChild(i).transform.tag = "AI";
        break;
      }

    }

  }

  #endregion

}
