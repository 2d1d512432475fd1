/*
 * Switches a help page between nine topics, each with a clickable button, a highlight object and a
 * description object. Start hooks every button to its own handler and then selects no topic, so
 * all highlights and descriptions start hidden. Each handler passes its topic to SelectCategory,
 * which shows the highlight and description of that topic and hides those of the other eight.
 */
using UnityEngine;

public class DiaryHelpObject : MonoBehaviour 
{
    public UILabel DescriptionLabel;
    /// <summary>
    /// Button objects that receive clicks; each is paired with the description object declared
    /// after it.
    /// </summary>
    public GameObject FoodObject;
    public GameObject FoodObjectDescr;
    public GameObject CraftObject;
    public GameObject CraftObjectDescr;
    public GameObject HuntingObject;
    public GameObject HuntingObjectDescr;
    public GameObject InventoryObject;
    public GameObject InventoryObjectDescr;
    public GameObject Campfirebject;
    public GameObject CampfireObjectDescr;
    public GameObject FurnaceObject;
    public GameObject FurnaceObjectDescr;
    public GameObject ResourcesObject;
    public GameObject ResourcesObjectDescr;
    public GameObject FishingObject;
    public GameObject FishingObjectDescr;
    public GameObject ActionsObject;
    public GameObject ActionsObjectDescr;

    /// <summary>
    /// Highlight objects, one for each topic button, shown only while that topic is selected.
    /// </summary>
    public GameObject FoodActiveSprite;
    public GameObject CraftActiveSprite;
    public GameObject HuntingActiveSprite;
    public GameObject InventoryActiveSprite;
    public GameObject CampfireActiveSprite;
    public GameObject FurnaceActiveSprite;
    public GameObject ResourcesActiveSprite;
    public GameObject FishingActiveSprite;
    public GameObject ActionsActiveSprite;

    /// <summary>
    /// Set by SelectCategory and compared against every topic each time that method runs.
    /// </summary>
    private DiaryHelpType _currentType;

    void Start()
    {
        // Registered in Start, so the referenced objects must be assigned before this component
        // starts.
        UIEventListener.Get(FoodObject).onClick += OnFoodClicked;
        UIEventListener.Get(CraftObject).onClick += OnCraftClicked;
        UIEventListener.Get(HuntingObject).onClick += OnHuntingClicked;
        UIEventListener.Get(InventoryObject).onClick += OnInventoryClicked;
        UIEventListener.Get(Campfirebject).onClick += OnCampfireClicked;
        UIEventListener.Get(FurnaceObject).onClick += OnFurnaceClicked;
        UIEventListener.Get(ResourcesObject).onClick += OnResourcesClicked;
        UIEventListener.Get(FishingObject).onClick += OnFishingClicked;
        UIEventListener.Get(ActionsObject).onClick += OnActionsClicked;

        // None matches no topic, so every comparison in SelectCategory is false and nothing is
        // highlighted or described until a button is clicked.
        SelectCategory(DiaryHelpType.None);
    }

    /// <summary>
    /// Each SetActive call passes whether its topic equals the selection, so at most one highlight
    /// and one description are visible. Selecting Fishing, for example, activates only
    /// FishingActiveSprite and FishingObjectDescr.
    /// </summary>
    private void SelectCategory(DiaryHelpType category)
    {
        _currentType = category;

        FoodActiveSprite.SetActive(_currentType == DiaryHelpType.Food);
        CraftActiveSprite.SetActive(_currentType == DiaryHelpType.Craft);
        HuntingActiveSprite.SetActive(_currentType == DiaryHelpType.Hunting);
        InventoryActiveSprite.SetActive(_currentType == DiaryHelpType.Inventory);
        CampfireActiveSprite.SetActive(_currentType == DiaryHelpType.Campfire);
        FurnaceActiveSprite.SetActive(_currentType == DiaryHelpType.Furnace);
        ResourcesActiveSprite.SetActive(_currentType == DiaryHelpType.Resources);
        FishingActiveSprite.SetActive(_currentType == DiaryHelpType.Fishing);
        ActionsActiveSprite.SetActive(_currentType == DiaryHelpType.Actions);

        FoodObjectDescr.SetActive(_currentType == DiaryHelpType.Food);
        CraftObjectDescr.SetActive(_currentType == DiaryHelpType.Craft);
        HuntingObjectDescr.SetActive(_currentType == DiaryHelpType.Hunting);
        InventoryObjectDescr.SetActive(_currentType == DiaryHelpType.Inventory);
        CampfireObjectDescr.SetActive(_currentType == DiaryHelpType.Campfire);
        FurnaceObjectDescr.SetActive(_currentType == DiaryHelpType.Furnace);
        ResourcesObjectDescr.SetActive(_currentType == DiaryHelpType.Resources);
        FishingObjectDescr.SetActive(_currentType == DiaryHelpType.Fishing);
        ActionsObjectDescr.SetActive(_currentType == DiaryHelpType.Actions);
    }

    /// <summary>
    /// There is one handler per button, each fixed to its topic, so the clicked object argument is
    /// not needed to tell the buttons apart.
    /// </summary>
    private void OnFoodClicked(GameObject go) { SelectCategory(DiaryHelpType.Food); }
    private void OnCraftClicked(GameObject go) { SelectCategory(DiaryHelpType.Craft); }
    private void OnHuntingClicked(GameObject go) { SelectCategory(DiaryHelpType.Hunting); }
    private void OnInventoryClicked(GameObject go) { SelectCategory(DiaryHelpType.Inventory); }
    private void OnCampfireClicked(GameObject go) { SelectCategory(DiaryHelpType.Campfire); }
    private void OnFurnaceClicked(GameObject go) { SelectCategory(DiaryHelpType.Furnace); }
    private void OnResourcesClicked(GameObject go) { SelectCategory(DiaryHelpType.Resources); }
    private void OnFishingClicked(GameObject go) { SelectCategory(DiaryHelpType.Fishing); }
    private void OnActionsClicked(GameObject go) { SelectCategory(DiaryHelpType.Actions); }
}
