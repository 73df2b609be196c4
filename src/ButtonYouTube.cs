/*
 * Opens a fixed channel page with the platform's URL handler and logs one analytics event, whose
 * name depends on isMenu.
 */
using UnityEngine;
using LANRIDOR;

public class ButtonYouTube : MonoBehaviour
{
    public bool isMenu;

    public void OpenUrlYouTube()
    {
        Application.OpenURL("https://video.example/channel/sample-channel?sub_confirmation=1");
        // isMenu only picks the event name; the URL opens even when no LANRIDORFlurry instance
        // exists.
        if (isMenu)
        {
            if (LANRIDORFlurry.Instance)
            {
                LANRIDORFlurry.Instance.pSetEventStr("Tap YouTube MM");
            }
        }
        else
        {
            if (LANRIDORFlurry.Instance)
            {
                LANRIDORFlurry.Instance.pSetEventStr("Tap YouTube PW");
            }
        }
    }
}
