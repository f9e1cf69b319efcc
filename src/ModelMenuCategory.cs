/*
 * Builds one category button of the model menu at runtime. Init gives the object a bottom-anchored
 * RectTransform, a gray RawImage and a centered child label that shows the object's name. SetIcon
 * later swaps that placeholder for a texture and hides the label. Init must run before SetIcon,
 * because SetIcon uses the Icon and CategoryName fields that Init fills.
 */
using UnityEngine;
using UnityEngine.UI; // ( automatic : UI Created with Canvas > UI > Button )
public class ModelMenuCategory : FirstScript
{

    public RawImage Icon;
    public Text CategoryName;

	/// <summary>
	/// Sets basics for category menu button.
	/// </summary>
	/// <param name="pNumber">P number.</param>
	/// <param name="pIconSize">P icon size.</param>
	/// <param name="pSpacing">P spacing.</param>
	/// <param name="pParent">P parent.</param>
    public void Init(int pNumber, float pIconSize, float pSpacing, RectTransform pParent)
    {
		RectTransform rectTrans = gameObject.AddComponent<RectTransform>();
		rectTrans.parent = pParent;
		rectTrans.anchorMin = new Vector2(0.5f, 0);
		rectTrans.anchorMax = new Vector2(0.5f, 0);
		rectTrans.pivot = new Vector2(0.5f, 0.5f);
		rectTrans.sizeDelta = new Vector2(pIconSize, pIconSize);
		// Buttons stack upward by pNumber. With icon size 80 and spacing 5, pNumber 1 sits at y =
		// 85 - 10 + 40 = 115.
		rectTrans.anchoredPosition3D = new Vector3(0,
			pNumber * (pIconSize + pSpacing) - 2 * pSpacing + pIconSize / 2, 0);

		Icon = gameObject.AddComponent<RawImage>();
        Icon.color = Color.gray;

		GameObject gameObj = new GameObject("NameOfCategory");

		RectTransform textTrans = gameObj.AddComponent<RectTransform>();
		textTrans.parent = rectTrans;
		textTrans.anchoredPosition = Vector2.zero;

		CategoryName = gameObj.AddComponent<Text>();
		CategoryName.text = gameObject.name;
		CategoryName.alignment = TextAnchor.MiddleCenter;
		CategoryName.font = Singleton<GeneralGUI>.INSTANCE.mSkin.font;
    }

    public void SetIcon(Texture pIcon)
    {
        Icon.texture = pIcon;
        CategoryName.enabled = false;
        Icon.color = Color.white;
    }
}
