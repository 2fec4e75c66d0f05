/*
 * Initializes and requests a rewarded video for VideoId at Start, shows it on a button click, and
 * requests the next one after each completion.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoReward : MonoBehaviour
{

	public string VideoId;
    public static bool VideoAvailable = false;
    public void ShowVideo_ButtonClick()
    {
        MoPubAds.showRewardVideo(VideoId);
    }

    public void OnVideoLoaded_Event()
    {
    }
    public void OnVideoFail_Event()
    {
    }
    public void OnVideoComplete_Event()
    {
        MoPubAds.requestRewardVideo(VideoId);
    }


    void Start()
    {
        MoPubAds.initializeRewardVideo(VideoId);

        MoPubAds.requestRewardVideo(VideoId);
    }

}
