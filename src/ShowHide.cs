using UnityEngine;

public class ShowHide : MonoBehaviour
{
    public GameObject[] menu;
    public GameObject[] btns;
    public GameObject policyBtn;

    private bool b;
    private int i;

    /// <summary>
    /// Buttons and the policy button show only while any menu object is active. Null menu entries
    /// count as inactive.
    /// </summary>
    void Update()
    {
        b = false;
        foreach (var gb in menu)
        {
            if (gb!=null&&gb.activeSelf)
            {
                b = true;
            }
        }
        
        foreach (var gb in btns)
        {
            gb.SetActive(b);
        }

        policyBtn.SetActive(b);
    }
}
