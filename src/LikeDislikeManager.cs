/*
 * Shows the stylist's chosen outfit and hair on the character when the scene starts, reading both
 * from the shared GlobalVariables state. Each holder transform has one child mesh per item. An
 * item's indexOfMesh picks which child is shown and given the item's material. Both loaders skip
 * their work when the shared value is null, so the stylist's choice must be stored before this
 * scene starts. Liked then charges the hire price, copies the stylist outfit into the current
 * outfit and loads the next salon scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class LikeDislikeManager : MonoBehaviour
{

    [SerializeField] private Transform dressesHolder;
    [SerializeField] private Transform pantsHolder;
    [SerializeField] private Transform skirtsHolder;
    [SerializeField] private Transform shirtsHolder;
    [SerializeField] private Transform shoesHolder;
    [SerializeField] private Transform hairHolder;

  
    void Start()
    {
        LoadOutfit();
        LoadHair();
    }

    void LoadHair()
    {
        // With no chosen hair, the holder keeps whatever children the scene was saved with.
        if (GlobalVariables.chosenHair != null)
        {
            // Hides every hair child first so only the chosen index stays visible; for example,
            // indexOfMesh 2 shows the third child. An index at or past childCount makes GetChild
            // throw.
            foreach (Transform child in hairHolder)
            {
                child.gameObject.SetActive(false);
            }
            hairHolder.gameObject.SetActive(true);

            hairHolder.GetChild(GlobalVariables.chosenHair.indexOfMesh).gameObject.SetActive(true);
            // The child must carry a SkinnedMeshRenderer, or the material assignment fails on a
            // null component.
            hairHolder.GetChild(GlobalVariables.chosenHair.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = GlobalVariables.chosenHair.material;
        }
    }

    void LoadOutfit()
    {
        if(GlobalVariables.stylistOutfit != null)
        {
            // Each case turns on the holders its garments need and turns off the dress holder or
            // the separates holders. This keeps a dress from showing together with a shirt and
            // lower garment.
            switch (GlobalVariables.stylistOutfit.type)
            {
                case OutfitType.Dress:
                    foreach (Transform child in dressesHolder)
                    {
                        child.gameObject.SetActive(false);
                    }
                    dressesHolder.gameObject.SetActive(true);

                    dressesHolder.GetChild(GlobalVariables.stylistOutfit.dress.indexOfMesh).gameObject.SetActive(true);
                    dressesHolder.GetChild(GlobalVariables.stylistOutfit.dress.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = GlobalVariables.stylistOutfit.dress.material;

                    pantsHolder.gameObject.SetActive(false);
                    skirtsHolder.gameObject.SetActive(false);
                    shirtsHolder.gameObject.SetActive(false);

                    break;
                case OutfitType.PantsAndShirt:
                    foreach (Transform child in pantsHolder)
                    {
                        child.gameObject.SetActive(false);
                    }

                    foreach (Transform child in shirtsHolder)
                    {
                        child.gameObject.SetActive(false);
                    }
                    shirtsHolder.gameObject.SetActive(true);
                    pantsHolder.gameObject.SetActive(true);
                    skirtsHolder.gameObject.SetActive(false);

                    // The pants and shirt indexes are looked up in separate holders, so the same
                    // number can name different meshes in each.
                    pantsHolder.GetChild(GlobalVariables.stylistOutfit.pants.indexOfMesh).gameObject.SetActive(true);
                    pantsHolder.GetChild(GlobalVariables.stylistOutfit.pants.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = GlobalVariables.stylistOutfit.pants.material;

                    shirtsHolder.GetChild(GlobalVariables.stylistOutfit.shirt.indexOfMesh).gameObject.SetActive(true);
                    shirtsHolder.GetChild(GlobalVariables.stylistOutfit.shirt.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = GlobalVariables.stylistOutfit.shirt.material;

                    dressesHolder.gameObject.SetActive(false);

                    break;
                case OutfitType.SkirtAndShirt:
                    foreach (Transform child in skirtsHolder)
                    {
                        child.gameObject.SetActive(false);
                    }

                    foreach (Transform child in shirtsHolder)
                    {
                        child.gameObject.SetActive(false);
                    }
                    skirtsHolder.gameObject.SetActive(true);
                    shirtsHolder.gameObject.SetActive(true);
                    pantsHolder.gameObject.SetActive(false);

                    skirtsHolder.GetChild(GlobalVariables.stylistOutfit.skirt.indexOfMesh).gameObject.SetActive(true);
                    skirtsHolder.GetChild(GlobalVariables.stylistOutfit.skirt.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = GlobalVariables.stylistOutfit.skirt.material;

                    shirtsHolder.GetChild(GlobalVariables.stylistOutfit.shirt.indexOfMesh).gameObject.SetActive(true);
                    shirtsHolder.GetChild(GlobalVariables.stylistOutfit.shirt.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = GlobalVariables.stylistOutfit.shirt.material;

                    dressesHolder.gameObject.SetActive(false);

                    break;

            }

            // Shoes are applied after the switch for every outfit type, including a type that no
            // case matches.
            foreach (Transform child in shoesHolder)
            {
                child.gameObject.SetActive(false);
            }
            shoesHolder.gameObject.SetActive(true);
            shoesHolder.GetChild(GlobalVariables.stylistOutfit.shoes.indexOfMesh).gameObject.SetActive(true);
            shoesHolder.GetChild(GlobalVariables.stylistOutfit.shoes.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = GlobalVariables.stylistOutfit.shoes.material;

        }
    }

    public void Liked()
    {
        // The fee is charged only here, so leaving through Disliked costs nothing.
        GameBalance.Instance.SpendCoins(GameBalance.Instance.hireStylistPrice);
        GlobalVariables.currentOutfit = GlobalVariables.stylistOutfit;
        GlobalVariables.itemsUsed = 50;
        // Any origin other than exactly "HairSalon", including a null scenecameFrom, leads to the
        // make-up salon.
        if (StylistManager.scenecameFrom != "HairSalon")
        {
            SceneManager.LoadScene("MakeUpSalon");
        }
        else
        {
            SceneManager.LoadScene("HairSalon");
        }
    }
    
    /// <summary>
    /// Neither currentOutfit nor stylistOutfit is touched, and no scene is loaded.
    /// </summary>
    public void Disliked()
    {
    }
}
