/*
 * Shows one combo badge, the child of "List" at the given index, then plays a pop-in, hold and
 * slide-out animation before turning itself off.
 */
using DG.Tweening;
using UnityEngine;

public class NewComboNotify : MonoBehaviour
{

    public void ViewNewCombo(int index)
    {
        RunAnimation();
        Transform list = transform.Find("List");
        // Only the child at the index stays active. An index out of range hides them all, but the
        // animation still plays.
        for (int i = 0, count = list.childCount; i < count; i++)
        {
            if (i == index)
            {
                list.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                list.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    void RunAnimation()
    {
        CanvasGroup newComboCanvasGroup = GetComponent<CanvasGroup>();
        RectTransform newComboRect = GetComponent<RectTransform>();
        newComboCanvasGroup.gameObject.SetActive(true);
        // Killing running tweens lets a repeat call restart cleanly. Timeline: scale y from 0 to 1
        // in 0.3s, fade in over 0.5s, then after 2s move to y 100 and fade out in 0.3s, then
        // deactivate.
        newComboCanvasGroup.DOKill(false);
        newComboRect.DOKill(false);

        newComboRect.localScale = new Vector3(1f, 0f);
        newComboRect.DOScale(1f, 0.3f);
        newComboCanvasGroup.alpha = 0f;
        newComboCanvasGroup.DOFade(1f, 0.5f).OnComplete(() =>
        {
            newComboRect.DOAnchorPosY(100, 0.3f).SetDelay(2f);
            newComboCanvasGroup.DOFade(0f, 0.3f).OnComplete(() =>
              {
                  newComboCanvasGroup.gameObject.SetActive(false);
              }).SetDelay(2f);
        });
        // The move up only starts after the fade-in completes, so this reset to zero applies
        // first.
        newComboRect.anchoredPosition = Vector2.zero;
    }
}
