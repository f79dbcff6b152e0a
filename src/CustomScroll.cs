/*
 * Sizes every grid cell of the scroll view's content to the scroll view's own width and height.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomScroll : MonoBehaviour
{
	[MethodButton("UpdateUi")]
	public int CallUpdateUi;

	public void UpdateUi()
	{
		var scrollRect = GetComponent<ScrollRect>();
		scrollRect.content.GetComponent<GridLayoutGroup>().cellSize = new Vector2(
			scrollRect.GetComponent<RectTransform>().rect.width,
			scrollRect.GetComponent<RectTransform>().rect.height);
	}
}
