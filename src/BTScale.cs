/*
 * Resizes its RectTransform each frame to realwidth by realheight, scaled by the smaller of two
 * ratios: the parent's width over 1032 and its height over 600.
 */
using UnityEngine;
using UnityEngine.UI;


public class BTScale : MonoBehaviour {

	public RectTransform parentsize;
	public float realwidth;
	public float realheight;

	void Update()
	{
		float widthratio = parentsize.rect.width / 1032;
		float heightratio = parentsize.rect.height / 600;


		float ratio = 0f;
		// Taking the smaller ratio keeps the aspect ratio. A 2064×900 parent gives ratios 2 and
		// 1.5, so 1.5 is used.
		if (widthratio < heightratio) {
			ratio = widthratio;
		} else {
			ratio = heightratio;
		}
		this.gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (realwidth*ratio, realheight*ratio);

	}
}
