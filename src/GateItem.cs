/*
 * Shows one level gate on the zone map. Its gate and zone indexes come from its place in the scene
 * hierarchy. It paints itself locked or unlocked from saved zone data and passes clicks to
 * ZonePage, which owns the select and deselect sprites and colours.
 */
using UnityEngine;
using UnityEngine.UI;

public class GateItem : MonoBehaviour
{
    public Transform Button;
    public int GateIndex;
    public int ZoneIndex;
    public Image ImgBg;
    public Text TxtLevel;
    public RectTransform Connect;

    private void Awake()
    {
        // The zone index is the sibling index of the great-grandparent, so the gate must sit
        // exactly three levels below its zone object. GameData.Instance must exist before this
        // Awake runs.
        GateIndex = transform.GetSiblingIndex();
        ZoneIndex = transform.parent.parent.parent.GetSiblingIndex();
        UpdateState(ZoneIndex);
    }

    public void UpdateState(int zone)
    {
        int state = GameData.Instance.ZonePageDt.ZoneData[zone].Gates[GateIndex].GateState;
        bool isOpen = GameData.Instance.ZonePageDt.ZoneData[zone].IsOpen;
        // A closed zone locks every gate, whatever its own state.
        if (!isOpen)
        {
            SetLockState();
            return;
        }

        // State 0 locks the gate; 1 and 2 both unlock it; any other value leaves the visuals as
        // they are.
        if (state == 0)
        {
            SetLockState();
        }
        else if (state == 1)
        {
            SetUnlockState();
        }
        else if (state == 2)
        {
            SetUnlockState();
        }
    }

    public void OnGateClick()
    {
        PageManager.Instance.ZonePage.OnGateClick(this);
    }

    public void SelectGate()
    {
        ImgBg.sprite = PageManager.Instance.ZonePage.GateItemSelectSprite;
        TxtLevel.color = PageManager.Instance.ZonePage.GateItemSelectColor;
    }

    public void DeselectGate()
    {
        ImgBg.sprite = PageManager.Instance.ZonePage.GateItemDeselectSprite;
        TxtLevel.color = PageManager.Instance.ZonePage.GateItemDeselectColor;
    }

    public void SetLockState()
    {
        TxtLevel.text = string.Empty;
        ImgBg.color = PageManager.Instance.ZonePage.GateItemLockColor;
        // The connector takes the lock colour. The gate needs a child named "Lock".
        Connect.GetComponent<Image>().color = ImgBg.color;
        transform.Find("Lock").gameObject.SetActive(true);
    }

    public void SetUnlockState()
    {
        ImgBg.color = Color.white;
        // The label is the 1-based sibling index, so the third gate shows "3".
        TxtLevel.text = (transform.GetSiblingIndex() + 1).ToString();
        transform.Find("Lock").gameObject.SetActive(false);
        TxtLevel.color = PageManager.Instance.ZonePage.GateItemDeselectColor;
        Connect.GetComponent<Image>().color = Color.white;
    }

    public void UpdateNextLevel()
    {

    }
}
