/*
 * Each frame, sets every btns object and policyBtn active exactly when at least one menu object is
 * active itself.
 */
using UnityEngine;

public class ShowHide : MonoBehaviour
{
    public GameObject[] menu;
    public GameObject[] btns;
    public GameObject policyBtn;

    private bool visible;

    void Update()
    {
        visible = false;
        foreach (var gb in menu)
        {
            // Null entries are skipped, and activeSelf ignores the state of parents.
            if (gb!=null&&gb.activeSelf)
            {
                visible = true;
            }
        }
        
        foreach (var gb in btns)
        {
            gb.SetActive(visible);
        }

        policyBtn.SetActive(visible);
    }
}
