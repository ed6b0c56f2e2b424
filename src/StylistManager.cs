/*
 * Runs the stylist scene. It picks a random outfit, shows the player's current clothes and hair on
 * the model, and points the return button back to the salon the player came from. Start calls
 * GenerateOutfit, which writes GlobalVariables.stylistOutfit. It then calls LoadDressUpChoices,
 * which reads GlobalVariables.currentOutfit and chosenHair. The static scenecameFrom keeps the
 * salon name across scene loads, so the button still leads back after visits to other scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StylistManager : MonoBehaviour
{
    [SerializeField]
    private Category dressesCategory;
    [SerializeField]
    private Category pantsCategory;
    [SerializeField]
    private Category shirtCategory;
    [SerializeField]
    private Category shoesCategory;
    [SerializeField]
    private Category skirtsCategory;

    /// <summary>
    /// Each holder has one child per mesh, and an item's indexOfMesh picks which child is shown.
    /// </summary>
    [SerializeField] private Transform dressesHolder;
    [SerializeField] private Transform pantsHolder;
    [SerializeField] private Transform skirtsHolder;
    [SerializeField] private Transform shirtsHolder;
    [SerializeField] private Transform shoesHolder;
    [SerializeField] Transform hairHolder;

    private GameObject canvas;

    /// <summary>
    /// Static, so it keeps its value across scene loads. Start sets it only when the player arrives
    /// from one of the three salons.
    /// </summary>
    public static string scenecameFrom;
    void Start()
    {
        canvas = GameObject.Find("Canvas");
        GenerateOutfit();
        LoadDressUpChoices();
        // If the previous scene was not a salon, lastScene is set back to the salon stored
        // earlier, so the button and its label still match it.
        if(MenuManager.lastScene != "DressUp" && MenuManager.lastScene != "MakeUpSalon" && MenuManager.lastScene != "HairSalon")
        {
            MenuManager.lastScene = scenecameFrom;
        }
        switch (MenuManager.lastScene)
        {
            case "DressUp":
                canvas.transform.Find("HireStylist/Text").GetComponent<TMPro.TextMeshProUGUI>().text = "Go back to dress up salon";
                scenecameFrom = "DressUp";
                break;
            case "MakeUpSalon":
                canvas.transform.Find("HireStylist/Text").GetComponent<TMPro.TextMeshProUGUI>().text = "Go back to makeup salon";
                scenecameFrom = "MakeUpSalon";
                break;
            case "HairSalon":
                canvas.transform.Find("HireStylist/Text").GetComponent<TMPro.TextMeshProUGUI>().text = "Go back to hair salon";
                scenecameFrom = "HairSalon";
                break;
        }
        // The lambda reads MenuManager.lastScene when the button is clicked, not when Start runs.
        canvas.transform.Find("HireStylist").GetComponent<Button>().onClick.AddListener(() => {
            SceneManager.LoadScene(MenuManager.lastScene);
        });
    }

    private void LoadDressUpChoices()
    {
        // When an outfit exists, each clothing holder first hides all its children. Only the
        // chosen mesh is then shown, and its material is assigned. Shoes are handled this way for
        // every outfit type.
        if (GlobalVariables.currentOutfit != null)
        {
            switch (GlobalVariables.currentOutfit.type)
            {
                case OutfitType.Dress:
                    // A dress replaces the separate pieces, so the skirt, shirt and pants holders
                    // are turned off.
                    dressesHolder.gameObject.SetActive(true);
                    skirtsHolder.gameObject.SetActive(false);
                    shirtsHolder.gameObject.SetActive(false);
                    pantsHolder.gameObject.SetActive(false);
                    foreach (Transform child in dressesHolder)
                    {
                        child.gameObject.SetActive(false);
                    }
                    dressesHolder.GetChild(GlobalVariables.currentOutfit.dress.indexOfMesh).gameObject.SetActive(true);
                    dressesHolder.GetChild(GlobalVariables.currentOutfit.dress.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = GlobalVariables.currentOutfit.dress.material;
                    foreach (Transform child in shoesHolder)
                    {
                        child.gameObject.SetActive(false);
                    }
                    shoesHolder.GetChild(GlobalVariables.currentOutfit.shoes.indexOfMesh).gameObject.SetActive(true);
                    shoesHolder.GetChild(GlobalVariables.currentOutfit.shoes.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = GlobalVariables.currentOutfit.shoes.material;
                    break;
                case OutfitType.PantsAndShirt:
                    pantsHolder.gameObject.SetActive(true);
                    shirtsHolder.gameObject.SetActive(true);
                    skirtsHolder.gameObject.SetActive(false);
                    foreach (Transform child in pantsHolder)
                    {
                        child.gameObject.SetActive(false);
                    }
                    foreach (Transform child in shirtsHolder)
                    {
                        child.gameObject.SetActive(false);
                    }
                    shirtsHolder.GetChild(GlobalVariables.currentOutfit.shirt.indexOfMesh).gameObject.SetActive(true);
                    pantsHolder.GetChild(GlobalVariables.currentOutfit.pants.indexOfMesh).gameObject.SetActive(true);
                    pantsHolder.GetChild(GlobalVariables.currentOutfit.pants.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = GlobalVariables.currentOutfit.pants.material;
                    shirtsHolder.GetChild(GlobalVariables.currentOutfit.shirt.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = GlobalVariables.currentOutfit.shirt.material;
                    dressesHolder.gameObject.SetActive(false);
                    foreach (Transform child in shoesHolder)
                    {
                        child.gameObject.SetActive(false);
                    }
                    shoesHolder.GetChild(GlobalVariables.currentOutfit.shoes.indexOfMesh).gameObject.SetActive(true);
                    shoesHolder.GetChild(GlobalVariables.currentOutfit.shoes.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = GlobalVariables.currentOutfit.shoes.material;
                    break;
                case OutfitType.SkirtAndShirt:
                    skirtsHolder.gameObject.SetActive(true);
                    shirtsHolder.gameObject.SetActive(true);
                    pantsHolder.gameObject.SetActive(false);
                    foreach (Transform child in skirtsHolder)
                    {
                        child.gameObject.SetActive(false);
                    }
                    foreach (Transform child in shirtsHolder)
                    {
                        child.gameObject.SetActive(false);
                    }
                    skirtsHolder.GetChild(GlobalVariables.currentOutfit.skirt.indexOfMesh).gameObject.SetActive(true);
                    shirtsHolder.GetChild(GlobalVariables.currentOutfit.shirt.indexOfMesh).gameObject.SetActive(true);
                    skirtsHolder.GetChild(GlobalVariables.currentOutfit.skirt.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = GlobalVariables.currentOutfit.skirt.material;
                    shirtsHolder.GetChild(GlobalVariables.currentOutfit.shirt.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = GlobalVariables.currentOutfit.shirt.material;
                    dressesHolder.gameObject.SetActive(false);
                    foreach (Transform child in shoesHolder)
                    {
                        child.gameObject.SetActive(false);
                    }
                    shoesHolder.GetChild(GlobalVariables.currentOutfit.shoes.indexOfMesh).gameObject.SetActive(true);
                    shoesHolder.GetChild(GlobalVariables.currentOutfit.shoes.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = GlobalVariables.currentOutfit.shoes.material;
                    break;
            }
        }
        // Hair is handled separately from the outfit, so it is shown even when no outfit has been
        // chosen.
        if (GlobalVariables.chosenHair != null)
        {
            foreach (Transform child in hairHolder)
            {
                child.gameObject.SetActive(false);
            }
            hairHolder.GetChild(GlobalVariables.chosenHair.indexOfMesh).gameObject.SetActive(true);
            hairHolder.GetChild(GlobalVariables.chosenHair.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = GlobalVariables.chosenHair.material;
        }
    }

    private void GenerateOutfit()
    {
        // Random.Range with int bounds excludes the upper bound, so this picks one of OutfitType's
        // values 0, 1 or 2.
        OutfitType randOutfitType = (OutfitType)Random.Range(0, 3);
        Outfit randomOutfit = new Outfit();
        switch (randOutfitType)
        {
            case OutfitType.Dress:
                // Clears the categories this outfit type doesn't use, so
                // Resources.UnloadUnusedAssets can free assets that only those categories
                // referenced. shoesCategory is never cleared because every outfit gets shoes.
                pantsCategory = null;
                shirtCategory = null;
                skirtsCategory = null;
                Resources.UnloadUnusedAssets();
                randomOutfit = new Outfit(OutfitType.Dress);
                randomOutfit.dress = dressesCategory.items[Random.Range(0, dressesCategory.items.Count)];
                break;
            case OutfitType.PantsAndShirt:
                dressesCategory = null;
                skirtsCategory = null;
                Resources.UnloadUnusedAssets();
                randomOutfit = new Outfit(OutfitType.PantsAndShirt);
                randomOutfit.pants = pantsCategory.items[Random.Range(0, pantsCategory.items.Count)];
                randomOutfit.shirt = shirtCategory.items[Random.Range(0, shirtCategory.items.Count)];
                break;
            case OutfitType.SkirtAndShirt:
                dressesCategory = null;
                pantsCategory = null;
                Resources.UnloadUnusedAssets();
                randomOutfit = new Outfit(OutfitType.SkirtAndShirt);
                randomOutfit.skirt = skirtsCategory.items[Random.Range(0, skirtsCategory.items.Count)];
                randomOutfit.shirt = shirtCategory.items[Random.Range(0, shirtCategory.items.Count)];
                break;
        }
        randomOutfit.shoes = shoesCategory.items[Random.Range(0, shoesCategory.items.Count)];

        GlobalVariables.stylistOutfit = randomOutfit;
    }

    public void BagClicked()
    {
        // Starts the transition into the scene where the player judges the stylist's choice.
        GameObject.Find("Canvas").GetComponent<MenuManager>().LoadSceneWithComingTransition("LikeDislikeFashionStylistChoice");
    }

}
