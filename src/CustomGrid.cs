/*
 * Lays this RectTransform's children out in two horizontal rows, measured from the first child,
 * then switches the component off. The first row takes childCount / NumRow children, plus one more
 * when the count is odd. The rest go in the second row, one child height plus SpacingY lower.
 * UpdateUiWithParam stores new spacing values and then lays the children out again through
 * UpdateUi.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CustomGrid : MonoBehaviour
{
    [MethodButton("UpdateUi")] public int CallUpdateUi;
    public int NumRow = 2;
    public int distanceX = 20;
    public int SpacingY = 10;
    public int SpacingX = 10;

    public void UpdateUiWithParam(int dis, int spx, int spy)
    {
        distanceX = dis;
        SpacingY = spy;
        SpacingX = spx;
        UpdateUi();
    }

    public void UpdateUi()
    {
        var rectParent = GetComponent<RectTransform>();
        if (rectParent.childCount <= 0) return;
        // Half of the first child's size, added to every x and subtracted from every y.
        var offset = rectParent.GetChild(0).GetComponent<RectTransform>().rect.size / 2;
        // NumRow must not be zero, or the integer divisions below throw.
        if (rectParent.childCount % 2 == 0)
            for (var i = 0; i < rectParent.childCount; i++)
            {
                // Example: four children 100 wide, NumRow 2, SpacingX 10, distanceX 20. Top-row
                // child 1 lands at x = 100 + 10 + 20 + 50 = 180, and child 2 starts the second row
                // at x = 50, since distanceX applies only to the top row.
                if (rectParent.childCount / NumRow > i)
                {
                    var child = rectParent.GetChild(i).GetComponent<RectTransform>();
                    child.anchoredPosition = new Vector2(child.rect.width * i + SpacingX * i + distanceX + offset.x,
                        -offset.y);
                }
                else
                {
                    var child = rectParent.GetChild(i).GetComponent<RectTransform>();
                    child.anchoredPosition = new Vector2(
                        child.rect.width * (i - rectParent.childCount / NumRow) +
                        SpacingX * (i - rectParent.childCount / NumRow) + offset.x,
                        -child.rect.height - SpacingY - offset.y);
                }
            }
        else
            for (var i = 0; i < rectParent.childCount; i++)
            {
                if (rectParent.childCount / NumRow + 1 > i)
                {
                    var child = rectParent.GetChild(i).GetComponent<RectTransform>();
                    child.anchoredPosition = new Vector2(child.rect.width * i + SpacingX * i + distanceX + offset.x,
                        -offset.y);
                }
                else
                {
                    var child = rectParent.GetChild(i).GetComponent<RectTransform>();
                    child.anchoredPosition = new Vector2(
                        child.rect.width * (i - rectParent.childCount / NumRow - 1) +
                        SpacingX * (i - rectParent.childCount / NumRow - 1) + offset.x,
                        -child.rect.height - SpacingY - offset.y);
                }
            }

        // This only stops Unity's per-frame callbacks; UpdateUi still works when called directly
        // again.
        enabled = false;
    }

    private IEnumerator SetPivotToCenter()
    {
        yield return new WaitForSeconds(1);
        var rectParent = GetComponent<RectTransform>();
        for (var i = 0; i < rectParent.childCount; i++)
            rectParent.GetChild(i).GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
    }
}
