/*
 * OnClick shows the loading object and creates a new GBNHZshowReward object, handing it this
 * button and rewardType. EndLoading hides the loading object again.
 */
using UnityEngine;
using UnityEngine.Events;

public class GBNHZbtnReward : MonoBehaviour
{
    public UnityEvent onShow = new UnityEvent();
    public GameObject loading;
    public int rewardType;

    public void OnClick()
    {
        loading.SetActive(true);
        var reward = new GameObject("GBNHZshowReward").AddComponent<GBNHZshowReward>();
        reward.btn = gameObject;
        reward.rewardType = rewardType;
    }

    public void EndLoading()
    {
        loading.SetActive(false);
    }
}
