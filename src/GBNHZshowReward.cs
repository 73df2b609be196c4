/*
 * Runs one rewarded-ad attempt. Awake starts a fetch and a countdown, and Update polls until an ad
 * is available, then shows it. The display listener set in Start pauses the game while the ad is
 * on screen and grants the reward when it hides. The object destroys itself once it shows the ad
 * or the countdown runs out, and in both cases it calls EndLoading on the button. rewardType 0
 * adds money and 1 resurrects.
 */
using LANRIDOR;
using Heyzap;
using UnityEngine;

public class GBNHZshowReward : MonoBehaviour
{
    public GameObject btn;
    public int rewardType;
    /// <summary>
    /// Records that the game was already paused before the ad, so PauseOff keeps timeScale at 0.
    /// </summary>
    private bool isPause;

    private float t;
    /// <summary>
    /// With 3.5, polling starts after 1.5 s (t below 2) and gives up after 3.5 s (t below 0).
    /// </summary>
    private float loadtime = 3.5f;
    /// <summary>
    /// Assigned to t after showing, which moves the countdown far past its deadline.
    /// </summary>
    private float updatetime = 10000f;

    private void Awake()
    {
        loadtime = 3.5f;
        updatetime = 10000f;
        ShowReward();
    }

    private void GetReward()
    {
        btn.GetComponent<GBNHZbtnReward>().onShow.Invoke();
        if (rewardType == 0)
        {
            GameManager.Instance.AddMoney(ValueKeeper.baseReward);
            if (LANRIDORFlurry.Instance)
            {
                LANRIDORFlurry.Instance.pSetEventStr("Gold Earned Shop");
            }
        }
        else if (rewardType == 1)
        {
            FindObjectOfType<GameManager>().Resurrect();
            if (LANRIDORFlurry.Instance)
            {
                LANRIDORFlurry.Instance.pSetEventStr("Reward Use Ressurection Earned");
            }
        }
    }

    void Start()
    {
        // States are matched by string. Only show and hide act, and adTag is never read.
        HZIncentivizedAd.AdDisplayListener listener = (string adState, string adTag) =>
        {
            if (adState.Equals("show"))
            {
                PauseOn();
            }

            // The game resumes first, then the reward is granted on every hide.
            if (adState.Equals("hide"))
            {
                PauseOff();
                //set a reward for our Rewarded ad
                GetReward();
            }

            if (adState.Equals("click"))
            {
            }

            if (adState.Equals("failed"))
            {
                // Video loading has failed
            }

            if (adState.Equals("available"))
            {
                // Video is available for play
            }

            if (adState.Equals("fetch_failed"))
            {
                // calling HZVideoAd.fetch produced an error
            }
            if (adState.Equals("audio_starting"))
            {
                // Ad is about to fullscreen and may produce audio
            }
            if (adState.Equals("audio_finished"))
            {
                // Ad has finished fullscreen and the user has returned to the app
            }
        };

        HZIncentivizedAd.SetDisplayListener(listener);
    }

    private void PauseOn()
    {
        // timeScale already at 0 means another pause was active. Audio is muted globally while the
        // ad plays.
        if (Time.timeScale == 0)
        {
            isPause = true;
        }

        Time.timeScale = 0f;
        AudioListener.volume = 0f;
    }

    void PauseOff()
    {
        // The flag is cleared for the next ad, and volume always returns to 1.
        Time.timeScale = 1f;

        if (isPause)
        {
            Time.timeScale = 0f;
            isPause = false;
        }

        AudioListener.volume = 1f;
    }

    public void ShowReward()
    {
        t = loadtime;
        HZIncentivizedAd.Fetch();
    }

    private void Update()
    {
        // Unscaled time keeps the countdown running while timeScale is 0.
        t -= Time.unscaledDeltaTime;

        if (t < 2f)
        {
            // Timeout path. There is no return, so the availability check below still runs this
            // frame.
            if (t < 0f)
            {
                btn.GetComponent<GBNHZbtnReward>().EndLoading();
                Destroy(this.gameObject);
            }

            if (HZIncentivizedAd.IsAvailable())
            {
                t = updatetime;

                HZIncentivizedAd.Show();
                btn.GetComponent<GBNHZbtnReward>().EndLoading();
                Destroy(this.gameObject);
            }
        }
    }
}
