using UnityEngine;
using UnityEngine.UI; // ( automatic : UI Created with Canvas > UI > Button ) 
using System.Collections.Generic;

public class gameTypeUI : FirstScript
{
	public GameObject buildingPanelParent;
    public RectTransform ScrollRect;
    public float iconSize = 80;
    public float spacing = 5;

    public Dictionary<string, ModelMenuCategory> Categories;
    
	private ScrollRect actualBuildingScrollRect;
    private GameObject lastBuildingTypeSelected;

    // Use this for initialization
    void Start ()
    {
        // tiring, but works ;/ dynamically generate buttons and appropriate panels :/ 
        Categories = new Dictionary<string, ModelMenuCategory>();

        // get names of the enum that determins the building type
        string[] enumNames = System.Enum.GetNames(typeof(ModelType));
        // get actual scroll rect control, for further usage
        actualBuildingScrollRect = buildingPanelParent.GetComponent<ScrollRect>();
		GameObject go = null;
		// The height fits one slot per category, skipping the first enum value.
		ScrollRect.sizeDelta = new Vector2(
			iconSize, (enumNames.Length - 1) * (iconSize + spacing) + spacing);
        // [1] instead to avoid RoadLikes models
        for (int i = 1; i < enumNames.Length; i++)
        {
			string name = enumNames[i];
			go = new GameObject(name);
            ModelMenuCategory category = go.AddComponent<ModelMenuCategory>();

            // The enum index doubles as the stack position, so buttons follow the enum order.
            category.Init(i, iconSize, spacing, ScrollRect);
			
            Button button = AddButton(go);
            AddOnClickEvent(button);
            // Add throws if two enum names were equal, though enum names are unique.
            Categories.Add(name, category);
            // Each panel is named after the same enum entry so that the click handler can find it
            // by name.
            CreatePanelPrefab(i);
        }
    }
    
    /// <summary>
    /// Adds the button.
    /// </summary>
    /// <returns>The button.</returns>
    /// <param name="go">; Go.</param>
    public static Button AddButton(GameObject go)
    {
        return go.AddComponent<Button>();
    }

    /// <summary>
    /// Adds the on click event.
    /// </summary>
    /// <param name="button">; Button.</param>
    private void AddOnClickEvent(Button button)
    {
        // Delegates, events and anonymous procedures! F...I....R....E!!! :P
        button.onClick.AddListener(() => ChangeContentLowerPanel(button.gameObject));
    }

    private GameObject CreatePanelPrefab(int pPosition)
    {
		GameObject panel = new GameObject(System.Enum.GetNames(typeof(ModelType))[pPosition]);
		panel.transform.parent = buildingPanelParent.transform;
		RectTransform rect = panel.AddComponent<RectTransform>();
		rect.anchoredPosition3D = new Vector3(0, 0, 0);
		// Width 0 plus height makes it one icon row with spacing above and below.
		rect.sizeDelta = new Vector2(0, iconSize + spacing * 2);
		// Hidden until its category is chosen.
		panel.SetActive(false);
        return panel;
    }
	
    /// <summary>
    /// Changes the content of lower panel.
    /// </summary>
    /// <returns>The content lower panel.</returns>
    /// <param name="buttonObject">; Button object.</param>
    public int ChangeContentLowerPanel(GameObject buttonObject)
    {
		// Finds the panel by the button's name; a missing panel throws on .gameObject.
		GameObject panel = buildingPanelParent.transform.FindChild(buttonObject.transform.name).gameObject;
        RectTransform rect = panel.GetComponent<RectTransform>();
        actualBuildingScrollRect.content = rect;
        panel.SetActive(true);

        // Hides the previous panel unless the same category was clicked again.
        if (lastBuildingTypeSelected != panel && lastBuildingTypeSelected != null)
		{
            lastBuildingTypeSelected.SetActive(false);
        }
		lastBuildingTypeSelected = panel;

        return 0;
    }
}
