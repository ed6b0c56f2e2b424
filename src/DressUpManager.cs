/*
 * Runs a dress-up screen: it builds a scrollable item list for one clothing category at a time
 * and, when an unlocked entry is clicked, shows that item's mesh and material on the character.
 * Each category pairs a Category asset, whose unlocked state is loaded in Awake and saved after
 * every unlock, with a holder Transform whose children are the meshes that items select by
 * indexOfMesh. Locked entries are unlocked with coins through GameBalance, or by a video flow that
 * stores the item index in UIData before calling viewsuccess; the public unlock2 to unlock6
 * methods then apply that index to one category each. Dresses exclude pants, skirts and shirts,
 * while a shirt needs pants or a skirt, and the bool flags keep GlobalVariables.itemsUsed equal to
 * the number of categories now on the character. Start must find the Canvas paths before any
 * category is opened, because every list method works on the transforms it caches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DressUpManager : MonoBehaviour
{
    /// <summary>
    /// Static handle to the one live manager; Awake sets it for the first instance and destroys any
    /// later object that carries this component.
    /// </summary>
    public static DressUpManager Instance;

    // We hold all our clothes in a scriptable object, which we assign in the editor
    [SerializeField] private Category dressesCategoryData;
    // We load all the clothes into this holder. This is our character with all the mesh objects from the category load
    [SerializeField] private Transform dressesHolder;

    /// <summary>
    /// Each remaining category follows the same pattern as dresses: a Category asset listing its
    /// items, and a holder whose children are the meshes selected by each item's indexOfMesh.
    /// </summary>
    [SerializeField] private Category pantsCategoryData;
    [SerializeField] private Transform pantsHolder;

    [SerializeField] private Category skirtsCategoryData;
    [SerializeField] private Transform skirtsHolder;

    [SerializeField] private Category shirtsCategoryData;
    [SerializeField] private Transform shirtsHolder;

    [SerializeField] private Category shoesCategoryData;
    [SerializeField] private Transform shoesHolder;

    /// <summary>
    /// Effect roots played on each change: fullParticle for dresses (its children are
    /// ParticleSystems and it also has an Animator), and one ParticleSystem each for pants or
    /// skirts, shirts and shoes.
    /// </summary>
    [SerializeField] private Transform fullParticle;
    [SerializeField] private Transform pantsAndSkirtParticle;
    [SerializeField] private Transform shirtParticle;
    [SerializeField] private Transform shoesParticle;

    /// <summary>
    /// Found by name in Start rather than assigned in the editor, so the scene needs an object
    /// named "Canvas" that holds the DressUp hierarchy and a MenuManager component.
    /// </summary>
    private Transform canvas;
    /// <summary>
    /// selectionScroll holds one button per item of the open category, categoryScroll holds the
    /// category tabs, and scrollHolder carries the Animator that slides the list in.
    /// </summary>
    private Transform selectionScroll, categoryScroll, scrollHolder;

    /// <summary>
    /// One flag per category, true while that category is counted in GlobalVariables.itemsUsed; the
    /// Change methods test a flag before adding or removing 1, so one category is never counted
    /// twice.
    /// </summary>
    private bool bDress = false, bShoes = false, bSkirt = false, bPants = false, bShirt = false;
    
    /// <summary>
    /// Counts every successful Change call in this session; on every fifth change (5, 10, 15, ...)
    /// a random phrase also plays.
    /// </summary>
    private int itemsChanged = 0;


    // Loads which items of every category are unlocked
    void Awake()
    {
        // Singleton behaviour: we want only one instance
        if (Instance == null)
        {
            // The first instance to wake becomes the shared instance that other scripts reach
            // through Instance.
            Instance = this;
        }
        else
        {
            // A second manager removes its whole GameObject, not just this component.
            Destroy(gameObject);
        }

        // Each category restores which of its items are unlocked before Start runs and before any
        // list is built, so the lock overlays drawn later show saved progress.
        shoesCategoryData.LoadUnlocked();
        skirtsCategoryData.LoadUnlocked();
        pantsCategoryData.LoadUnlocked();
        dressesCategoryData.LoadUnlocked();
        shirtsCategoryData.LoadUnlocked();
    }

    void Start()
    {
        // GameObject.Find searches active objects by name only; the paths below are relative to
        // this canvas and must match the hierarchy exactly, or Find returns null and the first
        // list build fails.
        canvas = GameObject.Find("Canvas").transform;
        // Content of the item list; child 0 is the template button that the Open coroutines refill
        // and clone for the other items.
        selectionScroll = canvas.Find("DressUp/ScrollHolder/SelectionScrollView/Viewport/Content");
        categoryScroll = canvas.Find("DressUp/ScrollHolder/CategoryScrollView/Viewport/Content");
        scrollHolder = canvas.Find("DressUp/ScrollHolder");
    }

    /// <summary>
    /// Removes every item button except child 0, which is kept as the template for the next list;
    /// with a single child the loop does not run.
    /// </summary>
    void CleanScroll()
    {
        // Counting down from the last index keeps the remaining indices valid as children are
        // queued for removal.
        for (int i = (selectionScroll.childCount - 1); i > 0; i--)
        {
            GameObject.Destroy(selectionScroll.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Every category tab must have a child named "Selected"; hiding them all lets the open
    /// coroutine light up only the chosen tab.
    /// </summary>
    void DeselectCategories()
    {
        for (int i = 0; i < categoryScroll.childCount; i++)
        {
            categoryScroll.GetChild(i).Find("Selected").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Child 1 of each item button is its selection marker; click handlers hide all markers and
    /// then show the clicked one, so only one item looks chosen at a time.
    /// </summary>
    void DeselectChoices()
    {
        for (int i = 0; i < selectionScroll.childCount; i++)
        {
            selectionScroll.GetChild(i).GetChild(1).gameObject.SetActive(false);
        }
    }
    /* ---===--- DRESSES ---===--- */
    public void OpenDressesCategory()
    {
        // The sound manager may not exist in this scene, so every sound call checks Instance for
        // null first.
        if(SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_DressUpButtonClick();
        }
        // We want the scroll to animate in
        StartCoroutine(OpenDressesCategoryC());
    }

    /// <summary>
    /// Builds the dress list: trigger the slide-in, wait, reset the list, then fill child 0 with
    /// item 0 and clone it for items 1 onward, so the list has exactly one button per dress item.
    /// </summary>
    IEnumerator OpenDressesCategoryC()
    {
        scrollHolder.GetComponent<Animator>().SetTrigger("show");
        // WaitForSeconds uses scaled time, so with Time.timeScale at 0 the coroutine does not
        // resume and the list is never rebuilt.
        yield return new WaitForSeconds(0.4f);
        // The order matters: old clones are removed and every marker cleared before the template
        // is reused, so no marker or listener from the last category carries over.
        CleanScroll();
        DeselectCategories();
        DeselectChoices();
        categoryScroll.Find("DressCategory/Selected").gameObject.SetActive(true);
        // Item 0 reuses the template button itself; index 0 is read directly, so the category
        // needs at least one item.
        selectionScroll.GetChild(0).GetChild(0).GetComponent<Image>().sprite = dressesCategoryData.items[0].icon;
        // An item shows the video overlay or the coin overlay with its price while locked, and
        // both overlays are hidden once unlocked; the template must contain children named
        // LockedVideo, LockedCoins and LockedCoins/Text.
        if (dressesCategoryData.items[0].Locked)
        {
            if(dressesCategoryData.items[0].lockType == LockType.Video)
            {
                selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(true);
            }
            else
            {
                selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(true);
                selectionScroll.GetChild(0).Find("LockedCoins/Text").GetComponent<Text>().text = dressesCategoryData.items[0].coins.ToString();
            }
        }
        else
        {
            // Both overlays are switched off explicitly because the template keeps whatever state
            // the last category left on it.
            selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
            selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
        }
        // Clearing first matters because child 0 survives every rebuild; without it each reopen
        // would stack another listener and one click would run several handlers.
        selectionScroll.GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
        // The handler reads Locked at click time, not when the list was built, so after an unlock
        // the same button equips the dress. When unlocked it calls ChangeDress and moves the
        // marker to this entry. For a coin item it opens a confirm popup whose callback unlocks
        // and saves only if GameBalance.SpendCoins returns true, hiding both overlays on the
        // button.
        selectionScroll.GetChild(0).GetComponent<Button>().onClick.AddListener(delegate { if (!dressesCategoryData.items[0].Locked) { ChangeDress(dressesCategoryData.items[0]); DeselectChoices(); selectionScroll.GetChild(0).GetChild(1).gameObject.SetActive(true); } else { if (dressesCategoryData.items[0].lockType == LockType.Video) { print("解锁111111111111111111"); dressesCategoryData.items[0].Locked = false; dressesCategoryData.SaveUnlocked(); selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false); selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false); } else { canvas.GetComponent<MenuManager>().ShowPopUpDialog("Unlock?", "Unlock item for " + dressesCategoryData.items[0].coins + " coins?", delegate { if(GameBalance.Instance.SpendCoins(dressesCategoryData.items[0].coins)) { selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false); selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);  dressesCategoryData.items[0].Locked = false; dressesCategoryData.SaveUnlocked(); } else {
                                                print("金币不够看视频"); GameBalance.Instance.AddCoins(GameBalance.Instance.videoRewardCoins);
                                            }    }, delegate { }); } } });

        // Starts at 1 because item 0 is already on the template; a category of one item builds no
        // clones.
        for (int i = 1; i < dressesCategoryData.items.Count; i++)
        {
            // Cloning child 0 after it was filled copies its sprite and overlay state, which is
            // why each clone sets its own icon and both overlays again.
            GameObject temp = Instantiate(selectionScroll.GetChild(0).gameObject);
            int j = i; // Using j so each listener captures its own index
            // Passing false keeps the clone's local layout values so it sits in the content like
            // the template, instead of keeping its world position.
            temp.transform.SetParent(selectionScroll, false);
            temp.transform.GetChild(0).GetComponent<Image>().sprite = dressesCategoryData.items[i].icon;
            if (dressesCategoryData.items[i].Locked)
            {
                if (dressesCategoryData.items[i].lockType == LockType.Video)
                {
                    temp.transform.Find("LockedVideo").gameObject.SetActive(true);
                }
                else
                {
                    temp.transform.Find("LockedCoins").gameObject.SetActive(true);
                    temp.transform.Find("LockedCoins/Text").GetComponent<Text>().text = dressesCategoryData.items[i].coins.ToString();
                }
            }
            else
            {
                temp.transform.Find("LockedVideo").gameObject.SetActive(false);
                temp.transform.Find("LockedCoins").gameObject.SetActive(false);
            }
            // Instantiate copies the template's persistent listeners, so this clears them before
            // this entry's own handler is added.
            temp.GetComponent<Button>().onClick.RemoveAllListeners();
            // Same unlocked and coin flow as the template, but on the clone captured as temp. For
            // a video item, a confirm popup stores j in UIData as unlockindex, sets viewstate 2
            // and calls viewsuccess; unlock2 later reads that index. The empty second delegate
            // passed to each popup does nothing when invoked.
            temp.GetComponent<Button>().onClick.AddListener(delegate { if (!dressesCategoryData.items[j].Locked) { ChangeDress(dressesCategoryData.items[j]); DeselectChoices(); temp.transform.GetChild(1).gameObject.SetActive(true); } else { if (dressesCategoryData.items[j].lockType == LockType.Video) { canvas.GetComponent<MenuManager>().ShowPopUpDialog("Unlock item?", "Watch video to unlock item?", delegate { print("解锁222222222222222222222");
                // When SpendCoins fails, a second popup offers the video, setting viewstate 1
                // before viewsuccess, a different value from the unlock flow's 2.
                UIData._Instance.unlockindex = j;  UIData._Instance.viewstate = 2; UIData._Instance.viewsuccess(); }, delegate { }); }  else { canvas.GetComponent<MenuManager>().ShowPopUpDialog("Unlock?", "Unlock item for " + dressesCategoryData.items[j].coins + " coins?", delegate { if (GameBalance.Instance.SpendCoins(dressesCategoryData.items[j].coins)) { temp.transform.Find("LockedVideo").gameObject.SetActive(false); temp.transform.Find("LockedCoins").gameObject.SetActive(false); dressesCategoryData.items[j].Locked = false; dressesCategoryData.SaveUnlocked(); } else { canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("Sorry", "Not enough coins. Watch video ad to get 200 coins?", delegate { UIData._Instance.viewstate = 1;  UIData._Instance.viewsuccess(); }, delegate { }); } }, delegate { }); } } });
        }
        // Scroll back to the start
        selectionScroll.parent.parent.GetComponent<ScrollRect>().normalizedPosition = Vector2.one;
    }


    /// <summary>
    /// Unlocks the dress whose index the dress list stored in UIData.unlockindex, saves it and
    /// hides that entry's overlays. The entry is found as selectionScroll child unlockindex, which
    /// matches item j because item 0 sits at child 0 and clones are appended in item order.
    /// </summary>
    public void unlock2()
    {
        dressesCategoryData.items[UIData._Instance.unlockindex].Locked = false;
        dressesCategoryData.SaveUnlocked();
        selectionScroll.GetChild(UIData._Instance.unlockindex).Find("LockedVideo").gameObject.SetActive(false); selectionScroll.GetChild(UIData._Instance.unlockindex).Find("LockedCoins").gameObject.SetActive(false);
    }

    /// <summary>
    /// Pants counterpart of unlock2: the pants list stores its index with viewstate 3; the index is
    /// also a sibling index in the list that is open.
    /// </summary>
    public void unlock3()
    {
        pantsCategoryData.items[UIData._Instance.unlockindex].Locked = false;
        pantsCategoryData.SaveUnlocked();
        selectionScroll.GetChild(UIData._Instance.unlockindex).Find("LockedVideo").gameObject.SetActive(false); selectionScroll.GetChild(UIData._Instance.unlockindex).Find("LockedCoins").gameObject.SetActive(false);
    }

    /// <summary>
    /// Skirts counterpart of unlock2, matching the index the skirt list stores with viewstate 4.
    /// </summary>
    public void unlock4()
    {
        skirtsCategoryData.items[UIData._Instance.unlockindex].Locked = false;
        skirtsCategoryData.SaveUnlocked();
        selectionScroll.GetChild(UIData._Instance.unlockindex).Find("LockedVideo").gameObject.SetActive(false); selectionScroll.GetChild(UIData._Instance.unlockindex).Find("LockedCoins").gameObject.SetActive(false);
    }

    /// <summary>
    /// Shirts counterpart of unlock2, matching the index the shirt list stores with viewstate 5.
    /// </summary>
    public void unlock5()
    {
        shirtsCategoryData.items[UIData._Instance.unlockindex].Locked = false;
        shirtsCategoryData.SaveUnlocked();
        selectionScroll.GetChild(UIData._Instance.unlockindex).Find("LockedVideo").gameObject.SetActive(false); selectionScroll.GetChild(UIData._Instance.unlockindex).Find("LockedCoins").gameObject.SetActive(false);
    }

    /// <summary>
    /// Shoes counterpart of unlock2, matching the index the shoe list stores with viewstate 6.
    /// </summary>
    public void unlock6()
    {
        shoesCategoryData.items[UIData._Instance.unlockindex].Locked = false;
        shoesCategoryData.SaveUnlocked();
        selectionScroll.GetChild(UIData._Instance.unlockindex).Find("LockedVideo").gameObject.SetActive(false); selectionScroll.GetChild(UIData._Instance.unlockindex).Find("LockedCoins").gameObject.SetActive(false);
    }


    /// <summary>
    /// Puts a dress on and makes it the whole outfit: it sets the outfit type to Dress, shows only
    /// the dress holder among dress, pants, shirt and skirt, and updates the itemsUsed count.
    /// </summary>
    private void ChangeDress(DressUpItem dress)
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_DressUpButtonClick();
        }
        itemsChanged++;
        // The sound check comes after the increment, so changes still count toward the every-fifth
        // phrase when no sound manager exists.
        if (itemsChanged % 5 == 0 && SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_RandomPhrase();
        }
        PlayParticle();
        GlobalVariables.currentOutfit.dress = dress;
        GlobalVariables.currentOutfit.type = OutfitType.Dress;
        // Hide every dress mesh first so that only the chosen indexOfMesh child is visible
        // afterwards.
        foreach(Transform t in dressesHolder)
        {
            t.gameObject.SetActive(false);
        }
        dressesHolder.gameObject.SetActive(true);
        // Only the holders are hidden; the pants, shirt or skirt meshes inside keep their own
        // active flags, which lets ChangePants, ChangeSkirt and ChangeShirt notice later what was
        // worn under the dress.
        pantsHolder.gameObject.SetActive(false);
        shirtsHolder.gameObject.SetActive(false);
        skirtsHolder.gameObject.SetActive(false);
        // indexOfMesh must be a valid child index of dressesHolder, since GetChild fails for an
        // index outside 0..childCount-1.
        dressesHolder.GetChild(dress.indexOfMesh).gameObject.SetActive(true);
        // The material is set on every change because one mesh can be shared by several items that
        // differ only in material.
        dressesHolder.GetChild(dress.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = dress.material;
        // Count update, traced with pants and shirt on (bPants and bShirt true, itemsUsed 2): the
        // dress adds 1, then removes 1 for the shirt and 1 for the pants, leaving 1.
        if (!bDress)
        {
            bDress = true;
            GlobalVariables.itemsUsed++;
        }
        if (bSkirt)
        {
            bSkirt = false;
            GlobalVariables.itemsUsed--;
        }
        if (bShirt)
        {
            bShirt = false;
            GlobalVariables.itemsUsed--;
        }
        if (bPants)
        {
            bPants = false;
            GlobalVariables.itemsUsed--;
        }
    }
    /* ---===--- PANTS ---===--- */
    public void OpenPantsCategory()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_DressUpButtonClick();
        }
        // We want the scroll to animate in
        StartCoroutine(OpenPantsCategoryC());
    }

    IEnumerator OpenPantsCategoryC()
    {
        scrollHolder.GetComponent<Animator>().SetTrigger("show");
        yield return new WaitForSeconds(0.4f);
        CleanScroll();
        DeselectCategories();
        DeselectChoices();
        categoryScroll.Find("PantsCategory/Selected").gameObject.SetActive(true);
        selectionScroll.GetChild(0).GetChild(0).GetComponent<Image>().sprite = pantsCategoryData.items[0].icon;
        if (pantsCategoryData.items[0].Locked)
        {
            if (pantsCategoryData.items[0].lockType == LockType.Video)
            {
                selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(true);
            }
            else
            {
                selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(true);
                selectionScroll.GetChild(0).Find("LockedCoins/Text").GetComponent<Text>().text = pantsCategoryData.items[0].coins.ToString();
            }
        }
        else
        {
            selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
            selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
        }
        selectionScroll.GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
        selectionScroll.GetChild(0).GetComponent<Button>().onClick.AddListener(delegate { if (!pantsCategoryData.items[0].Locked) { ChangePants(pantsCategoryData.items[0]); DeselectChoices(); selectionScroll.GetChild(0).GetChild(1).gameObject.SetActive(true); } else { if (pantsCategoryData.items[0].lockType == LockType.Video) { canvas.GetComponent<MenuManager>().ShowPopUpDialog("Unlock item?", "Watch video to unlock item?", delegate { print("解锁33333333333333333333"); pantsCategoryData.items[0].Locked = false; pantsCategoryData.SaveUnlocked(); selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false); selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false); }, delegate { }); }  else { canvas.GetComponent<MenuManager>().ShowPopUpDialog("Unlock?", "Unlock item for " + pantsCategoryData.items[0].coins + " coins?", delegate { if (GameBalance.Instance.SpendCoins(pantsCategoryData.items[0].coins)) { selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false); selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false); pantsCategoryData.items[0].Locked = false; pantsCategoryData.SaveUnlocked(); } else {
                                    canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("Sorry", "Not enough coins. Watch video ad to get 200 coins?", delegate { GameBalance.Instance.AddCoins(GameBalance.Instance.videoRewardCoins); }, delegate { });  } }, delegate { }); } } });

        for (int i = 1; i < pantsCategoryData.items.Count; i++)
        {
            GameObject temp = Instantiate(selectionScroll.GetChild(0).gameObject);
            int j = i; // Using j so each listener captures its own index
            temp.transform.SetParent(selectionScroll, false);
            temp.transform.GetChild(0).GetComponent<Image>().sprite = pantsCategoryData.items[i].icon;
            if (pantsCategoryData.items[i].Locked)
            {
                if (pantsCategoryData.items[i].lockType == LockType.Video)
                {
                    temp.transform.Find("LockedVideo").gameObject.SetActive(true);
                }
                else
                {
                    temp.transform.Find("LockedCoins").gameObject.SetActive(true);
                    temp.transform.Find("LockedCoins/Text").GetComponent<Text>().text = pantsCategoryData.items[i].coins.ToString();
                }
            }
            else
            {
                temp.transform.Find("LockedVideo").gameObject.SetActive(false);
                temp.transform.Find("LockedCoins").gameObject.SetActive(false);
            }
            temp.GetComponent<Button>().onClick.RemoveAllListeners();
            temp.GetComponent<Button>().onClick.AddListener(delegate { if (!pantsCategoryData.items[j].Locked) { ChangePants(pantsCategoryData.items[j]); DeselectChoices(); temp.transform.GetChild(1).gameObject.SetActive(true); } else { if (pantsCategoryData.items[j].lockType == LockType.Video) { canvas.GetComponent<MenuManager>().ShowPopUpDialog("Unlock item?", "Watch video to unlock item?", delegate { print("解锁4444444444444444444444"); UIData._Instance.unlockindex = j;  UIData._Instance.viewstate = 3; UIData._Instance.viewsuccess(); }, delegate { }); }  else { canvas.GetComponent<MenuManager>().ShowPopUpDialog("Unlock?", "Unlock item for " + pantsCategoryData.items[j].coins + " coins?", delegate { if (GameBalance.Instance.SpendCoins(pantsCategoryData.items[j].coins)) { temp.transform.Find("LockedVideo").gameObject.SetActive(false); temp.transform.Find("LockedCoins").gameObject.SetActive(false); pantsCategoryData.items[j].Locked = false; pantsCategoryData.SaveUnlocked(); } else { canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("Sorry", "Not enough coins. Watch video ad to get 200 coins?", delegate { UIData._Instance.viewstate = 1;  UIData._Instance.viewsuccess(); }, delegate { }); } }, delegate { }); } } });
        }
        // Scroll back to the start
        selectionScroll.parent.parent.GetComponent<ScrollRect>().normalizedPosition = Vector2.one;
    }

    /// <summary>
    /// Puts pants on, sets the type to PantsAndShirt, makes sure a shirt is visible, hides the
    /// dress holder and moves the count from the dress or skirt to the pants.
    /// </summary>
    public void ChangePants(DressUpItem pants)
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_DressUpButtonClick();
        }
        itemsChanged++;
        if (itemsChanged % 5 == 0 && SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_RandomPhrase();
        }
        PlayPantsSkirtParticle();
        GlobalVariables.currentOutfit.pants = pants;
        GlobalVariables.currentOutfit.type = OutfitType.PantsAndShirt;

        // -----
        // This is for default shirt
        foreach (Transform t in pantsHolder)
        {
            // All pants meshes are turned off before the chosen one is turned on at the end, so
            // only one pair shows.
            t.gameObject.SetActive(false);
        }

        // activeSelf reads each mesh's own flag, so a shirt hidden only by ChangeDress hiding
        // shirtsHolder still counts as present here.
        bool shirtIsNull = true;
        foreach (Transform t in shirtsHolder)
        {
            if(t.gameObject.activeSelf)
            {
                shirtIsNull = false;
                break;
            }
        }

        // When no shirt mesh is active, the first item marked isDefault in the shirt category is
        // used, or item 0 if none is marked, and the outfit records that shirt. This shirt does
        // not set bShirt, so it is not counted in itemsUsed.
        if (shirtIsNull)
        {
            DressUpItem defaultItem = null;

            foreach (DressUpItem item in shirtsCategoryData.items)
            {
                if (item.isDefault)
                {
                    defaultItem = item;
                    break;
                }
            }

            if (defaultItem == null)
            {
                shirtsHolder.GetChild(shirtsCategoryData.items[0].indexOfMesh).gameObject.SetActive(true);
                GlobalVariables.currentOutfit.shirt = shirtsCategoryData.items[0];
                shirtsHolder.GetChild(shirtsCategoryData.items[0].indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = shirtsCategoryData.items[0].material;
            }
            else
            {
                shirtsHolder.GetChild(defaultItem.indexOfMesh).gameObject.SetActive(true);
                GlobalVariables.currentOutfit.shirt = defaultItem;
                shirtsHolder.GetChild(defaultItem.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = defaultItem.material;
            }
        } // -----

        // The skirts holder is not touched here; a skirt mesh stays active inside it, but bSkirt
        // is cleared below.
        pantsHolder.gameObject.SetActive(true);
        dressesHolder.gameObject.SetActive(false);
        shirtsHolder.gameObject.SetActive(true);
        pantsHolder.GetChild(pants.indexOfMesh).gameObject.SetActive(true);
        pantsHolder.GetChild(pants.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = pants.material;
        if (!bPants)
        {
            bPants = true;
            GlobalVariables.itemsUsed++;
        }
        // Example: pants and shirt, then a dress (itemsUsed 1 as traced in ChangeDress), then
        // pants again: pants add 1, the dress removes 1, and the shirt mesh still active inside
        // its holder adds 1 back, giving 2.
        if (bDress)
        {
            bDress = false;
            GlobalVariables.itemsUsed--;
            // The shirt worn before the dress comes back, so it is counted again.
            if (!shirtIsNull)
            {
                bShirt = true;
                GlobalVariables.itemsUsed++;
            }
        }
        // Pants replace a skirt in the count, so bSkirt is cleared and 1 removed.
        if (bSkirt)
        {
            bSkirt = false;
            GlobalVariables.itemsUsed--;
        }
    }
    /* ---===--- SKIRT ---===--- */
    public void OpenSkirtsCategory()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_DressUpButtonClick();
        }
        // We want the scroll to animate in
        StartCoroutine(OpenSkirtsCategoryC());
    }

    /// <summary>
    /// Builds the skirt list; the same order and per-item flow as the dress list, with ChangeSkirt
    /// as the equip action.
    /// </summary>
    IEnumerator OpenSkirtsCategoryC()
    {
        scrollHolder.GetComponent<Animator>().SetTrigger("show");
        yield return new WaitForSeconds(0.4f);
        CleanScroll();
        DeselectCategories();
        DeselectChoices();

        // Lights the skirt tab; the category names are looked up as direct children of
        // categoryScroll and must match exactly.
        categoryScroll.Find("SkirtCategory/Selected").gameObject.SetActive(true);
        selectionScroll.GetChild(0).GetChild(0).GetComponent<Image>().sprite = skirtsCategoryData.items[0].icon;
        if (skirtsCategoryData.items[0].Locked)
        {
            if (skirtsCategoryData.items[0].lockType == LockType.Video)
            {
                selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(true);
            }
            else
            {
                selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(true);
                selectionScroll.GetChild(0).Find("LockedCoins/Text").GetComponent<Text>().text = skirtsCategoryData.items[0].coins.ToString();
            }
        }
        else
        {
            selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
            selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
        }
        selectionScroll.GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
        // Item 0 handler: equips when unlocked; a coin item asks for confirmation and unlocks and
        // saves only if SpendCoins succeeds. A video item asks for confirmation and then unlocks
        // and saves directly, without going through UIData.
        selectionScroll.GetChild(0).GetComponent<Button>().onClick.AddListener(delegate { if (!skirtsCategoryData.items[0].Locked) { ChangeSkirt(skirtsCategoryData.items[0]); DeselectChoices(); selectionScroll.GetChild(0).GetChild(1).gameObject.SetActive(true); } else { if (skirtsCategoryData.items[0].lockType == LockType.Video) { canvas.GetComponent<MenuManager>().ShowPopUpDialog("Unlock item?", "Watch video to unlock item?", delegate { print("解锁5555555555555555555555555"); skirtsCategoryData.items[0].Locked = false; skirtsCategoryData.SaveUnlocked(); selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false); selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false); }, delegate { }); }  else { canvas.GetComponent<MenuManager>().ShowPopUpDialog("Unlock?", "Unlock item for " + skirtsCategoryData.items[0].coins + " coins?", delegate { if (GameBalance.Instance.SpendCoins(skirtsCategoryData.items[0].coins)) { selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false); selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false); skirtsCategoryData.items[0].Locked = false; skirtsCategoryData.SaveUnlocked(); } else {
                                    canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("Sorry", "Not enough coins. Watch video ad to get 200 coins?", delegate { GameBalance.Instance.AddCoins(GameBalance.Instance.videoRewardCoins); }, delegate { }); } }, delegate { }); } } });
        // Clones for items 1 onward, each capturing its own index j and button temp.
        for (int i = 1; i < skirtsCategoryData.items.Count; i++)
        {
            GameObject temp = Instantiate(selectionScroll.GetChild(0).gameObject);
            int j = i; // Using j so each listener captures its own index
            temp.transform.SetParent(selectionScroll, false);
            temp.transform.GetChild(0).GetComponent<Image>().sprite = skirtsCategoryData.items[i].icon;
            if(skirtsCategoryData.items[i].Locked)
            {
                if (skirtsCategoryData.items[i].lockType == LockType.Video)
                {
                    temp.transform.Find("LockedVideo").gameObject.SetActive(true);
                }
                else
                {
                    temp.transform.Find("LockedCoins").gameObject.SetActive(true);
                    temp.transform.Find("LockedCoins/Text").GetComponent<Text>().text = skirtsCategoryData.items[i].coins.ToString();
                }
            }
            else
            {
                temp.transform.Find("LockedVideo").gameObject.SetActive(false);
                temp.transform.Find("LockedCoins").gameObject.SetActive(false);
            }
            temp.GetComponent<Button>().onClick.RemoveAllListeners();
            // For a locked video skirt the handler stores j and viewstate 4 in UIData before
            // viewsuccess; unlock4 reads this index back against the skirt category.
            temp.GetComponent<Button>().onClick.AddListener(delegate { if (!skirtsCategoryData.items[j].Locked) { ChangeSkirt(skirtsCategoryData.items[j]); DeselectChoices(); temp.transform.GetChild(1).gameObject.SetActive(true); } else { if (skirtsCategoryData.items[j].lockType == LockType.Video) { canvas.GetComponent<MenuManager>().ShowPopUpDialog("Unlock item?", "Watch video to unlock item?", delegate { print("解锁66666666666666666666666"); UIData._Instance.unlockindex = j;  UIData._Instance.viewstate = 4; UIData._Instance.viewsuccess(); }, delegate { }); }  else { canvas.GetComponent<MenuManager>().ShowPopUpDialog("Unlock?", "Unlock item for " + skirtsCategoryData.items[j].coins + " coins?", delegate { if (GameBalance.Instance.SpendCoins(skirtsCategoryData.items[j].coins)) { temp.transform.Find("LockedVideo").gameObject.SetActive(false); temp.transform.Find("LockedCoins").gameObject.SetActive(false); skirtsCategoryData.items[j].Locked = false; skirtsCategoryData.SaveUnlocked(); } else { canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("Sorry", "Not enough coins. Watch video ad to get 200 coins?", delegate { UIData._Instance.viewstate = 1;  UIData._Instance.viewsuccess(); }, delegate { }); } }, delegate { }); } } });
        }
        // Scroll back to the start
        selectionScroll.parent.parent.GetComponent<ScrollRect>().normalizedPosition = Vector2.one;
    }

    /// <summary>
    /// Puts a skirt on, sets the type to SkirtAndShirt, makes sure a shirt is shown, and hides the
    /// pants and dress holders.
    /// </summary>
    public void ChangeSkirt(DressUpItem skirt)
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_DressUpButtonClick();
        }
        itemsChanged++;
        if (itemsChanged % 5 == 0 && SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_RandomPhrase();
        }
        PlayPantsSkirtParticle();
        GlobalVariables.currentOutfit.skirt = skirt;
        GlobalVariables.currentOutfit.type = OutfitType.SkirtAndShirt;

        // ------
        // This is for default shirt
        foreach (Transform t in skirtsHolder)
        {
            // Only one skirt mesh may show, so all are turned off before the chosen one.
            t.gameObject.SetActive(false);
        }

        bool shirtIsNull = true;
        foreach (Transform t in shirtsHolder)
        {
            if (t.gameObject.activeSelf)
            {
                shirtIsNull = false;
                break;
            }
        }

        // Same default-shirt rule as ChangePants: the first isDefault shirt, otherwise shirt item
        // 0, and it is not counted in itemsUsed.
        if (shirtIsNull)
        {
            DressUpItem defaultItem = null;

            foreach (DressUpItem item in shirtsCategoryData.items)
            {
                if (item.isDefault)
                {
                    defaultItem = item;
                    break;
                }
            }

            if (defaultItem == null)
            {
                shirtsHolder.GetChild(shirtsCategoryData.items[0].indexOfMesh).gameObject.SetActive(true);
                GlobalVariables.currentOutfit.shirt = shirtsCategoryData.items[0];
                shirtsHolder.GetChild(shirtsCategoryData.items[0].indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = shirtsCategoryData.items[0].material;
            }
            else
            {
                shirtsHolder.GetChild(defaultItem.indexOfMesh).gameObject.SetActive(true);
                GlobalVariables.currentOutfit.shirt = defaultItem;
                shirtsHolder.GetChild(defaultItem.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = defaultItem.material;
            }
        } // ------


        // The pants holder is hidden, not emptied, so a pants mesh stays active inside it;
        // ChangeShirt relies on bSkirt to keep it hidden.
        pantsHolder.gameObject.SetActive(false);
        skirtsHolder.gameObject.SetActive(true);
        shirtsHolder.gameObject.SetActive(true);
        dressesHolder.gameObject.SetActive(false);
        skirtsHolder.GetChild(skirt.indexOfMesh).gameObject.SetActive(true);
        skirtsHolder.GetChild(skirt.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = skirt.material;
        // Skirt replaces pants or a dress in the count; as in ChangePants, a shirt still active
        // under a removed dress is counted again.
        if (!bSkirt)
        {
            GlobalVariables.itemsUsed++;
            bSkirt = true;
        }
        if (bPants)
        {
            bPants = false;
            GlobalVariables.itemsUsed--;
        }
        if (bDress)
        {
            bDress = false;
            GlobalVariables.itemsUsed--;
            // The shirt worn before the dress comes back, so it is counted again.
            if (!shirtIsNull)
            {
                bShirt = true;
                GlobalVariables.itemsUsed++;
            }
        }
    }
    /* ---===--- SHIRTS ---===--- */
    public void OpenShirtsCategory()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_DressUpButtonClick();
        }
        // We want the scroll to animate in
        StartCoroutine(OpenShirtsCategoryC());
    }

    /// <summary>
    /// Builds the shirt list; same order and per-item flow as the dress list, with ChangeShirt as
    /// the equip action.
    /// </summary>
    IEnumerator OpenShirtsCategoryC()
    {
        scrollHolder.GetComponent<Animator>().SetTrigger("show");
        yield return new WaitForSeconds(0.4f);
        CleanScroll();
        DeselectCategories();
        DeselectChoices();

        categoryScroll.Find("ShirtCategory/Selected").gameObject.SetActive(true);
        selectionScroll.GetChild(0).GetChild(0).GetComponent<Image>().sprite = shirtsCategoryData.items[0].icon;
        if (shirtsCategoryData.items[0].Locked)
        {
            if (shirtsCategoryData.items[0].lockType == LockType.Video)
            {
                selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(true);
            }
            else
            {
                selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(true);
                selectionScroll.GetChild(0).Find("LockedCoins/Text").GetComponent<Text>().text = shirtsCategoryData.items[0].coins.ToString();
            }
        }
        else
        {
            selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
            selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
        }
        selectionScroll.GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
        // Item 0 handler for shirts: equips when unlocked, spends coins on confirmation for coin
        // items, and for video items unlocks and saves after the confirm popup.
        selectionScroll.GetChild(0).GetComponent<Button>().onClick.AddListener(delegate { if (!shirtsCategoryData.items[0].Locked) { ChangeShirt(shirtsCategoryData.items[0]); DeselectChoices(); selectionScroll.GetChild(0).GetChild(1).gameObject.SetActive(true); } else { if (shirtsCategoryData.items[0].lockType == LockType.Video) { canvas.GetComponent<MenuManager>().ShowPopUpDialog("Unlock item?", "Watch video to unlock item?", delegate { print("解锁77777777777777"); shirtsCategoryData.items[0].Locked = false; shirtsCategoryData.SaveUnlocked(); selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false); selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false); }, delegate { }); }  else { canvas.GetComponent<MenuManager>().ShowPopUpDialog("Unlock?", "Unlock item for " + shirtsCategoryData.items[0].coins + " coins?", delegate { if (GameBalance.Instance.SpendCoins(shirtsCategoryData.items[0].coins)) { selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false); selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false); shirtsCategoryData.items[0].Locked = false; shirtsCategoryData.SaveUnlocked(); } else { canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("Sorry", "Not enough coins. Watch video ad to get 200 coins?", delegate { GameBalance.Instance.AddCoins(GameBalance.Instance.videoRewardCoins); }, delegate { }); } }, delegate { }); } } });
        // Clones for shirt items 1 onward; the rebuild logic is the same as for the other
        // categories.
        for (int i = 1; i < shirtsCategoryData.items.Count; i++)
        {
            GameObject temp = Instantiate(selectionScroll.GetChild(0).gameObject);
            int j = i; // Using j so each listener captures its own index
            temp.transform.SetParent(selectionScroll, false);
            temp.transform.GetChild(0).GetComponent<Image>().sprite = shirtsCategoryData.items[i].icon;
            if (shirtsCategoryData.items[i].Locked)
            {
                if (shirtsCategoryData.items[i].lockType == LockType.Video)
                {
                    temp.transform.Find("LockedVideo").gameObject.SetActive(true);
                }
                else
                {
                    temp.transform.Find("LockedCoins").gameObject.SetActive(true);
                    temp.transform.Find("LockedCoins/Text").GetComponent<Text>().text = shirtsCategoryData.items[i].coins.ToString();
                }
            }
            else
            {
                temp.transform.Find("LockedVideo").gameObject.SetActive(false);
                temp.transform.Find("LockedCoins").gameObject.SetActive(false);
            }
            temp.GetComponent<Button>().onClick.RemoveAllListeners();
            // A locked video shirt stores j with viewstate 5, matched by unlock5 against the shirt
            // category.
            temp.GetComponent<Button>().onClick.AddListener(delegate { if (!shirtsCategoryData.items[j].Locked) { ChangeShirt(shirtsCategoryData.items[j]); DeselectChoices(); temp.transform.GetChild(1).gameObject.SetActive(true); } else { if (shirtsCategoryData.items[j].lockType == LockType.Video) { canvas.GetComponent<MenuManager>().ShowPopUpDialog("Unlock item?", "Watch video to unlock item?", delegate { print("解锁8888888888888888888888"); UIData._Instance.unlockindex = j;  UIData._Instance.viewstate = 5; UIData._Instance.viewsuccess(); }, delegate { }); }  else { canvas.GetComponent<MenuManager>().ShowPopUpDialog("Unlock?", "Unlock item for " + shirtsCategoryData.items[j].coins + " coins?", delegate { if (GameBalance.Instance.SpendCoins(shirtsCategoryData.items[j].coins)) { temp.transform.Find("LockedVideo").gameObject.SetActive(false); temp.transform.Find("LockedCoins").gameObject.SetActive(false); shirtsCategoryData.items[j].Locked = false; shirtsCategoryData.SaveUnlocked(); } else { canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("Sorry", "Not enough coins. Watch video ad to get 200 coins?", delegate { UIData._Instance.viewstate = 1;  UIData._Instance.viewsuccess(); }, delegate { }); } }, delegate { }); } } });
        }
        // Scroll back to the start
        selectionScroll.parent.parent.GetComponent<ScrollRect>().normalizedPosition = Vector2.one;
    }

    /// <summary>
    /// Puts a shirt on. The type becomes PantsAndShirt unless it is already PantsAndShirt or
    /// SkirtAndShirt, so a shirt keeps the current skirt outfit but replaces a dress.
    /// </summary>
    public void ChangeShirt(DressUpItem shirt)
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_DressUpButtonClick();
        }
        itemsChanged++;
        if (itemsChanged % 5 == 0 && SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_RandomPhrase();
        }
        PlayShirtParticle();
        GlobalVariables.currentOutfit.shirt = shirt;
        // Example: type Dress turns into PantsAndShirt; type SkirtAndShirt stays as it is.
        if (GlobalVariables.currentOutfit.type != OutfitType.PantsAndShirt && GlobalVariables.currentOutfit.type != OutfitType.SkirtAndShirt)
        {
            GlobalVariables.currentOutfit.type = OutfitType.PantsAndShirt;
        }

        // ------
        // This is for default pants
        foreach (Transform t in shirtsHolder)
        {
            // Turns off every shirt mesh, including a default one added by ChangePants or
            // ChangeSkirt, before the chosen shirt is shown.
            t.gameObject.SetActive(false);
        }

        // When no pants mesh is active and no skirt is worn, default pants are added and the type
        // is forced to PantsAndShirt.
        bool pantsIsNull = true;
        // Like the shirt check in ChangePants, this reads each pants mesh's own flag, so pants
        // hidden under a dress or skirt still count as present.
        foreach (Transform t in pantsHolder)
        {
            if (t.gameObject.activeSelf)
            {
                pantsIsNull = false;
                break;
            }
        }

        // Default pants are the first isDefault pants item, otherwise pants item 0; as with
        // default shirts they are not counted in itemsUsed.
        if (pantsIsNull && !bSkirt)
        {
            GlobalVariables.currentOutfit.type = OutfitType.PantsAndShirt;
            DressUpItem defaultItem = null;

            foreach (DressUpItem item in pantsCategoryData.items)
            {
                if (item.isDefault)
                {
                    defaultItem = item;
                    break;
                }
            }

            if (defaultItem == null)
            {
                pantsHolder.GetChild(pantsCategoryData.items[0].indexOfMesh).gameObject.SetActive(true);
                GlobalVariables.currentOutfit.pants = pantsCategoryData.items[0];
                pantsHolder.GetChild(pantsCategoryData.items[0].indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = pantsCategoryData.items[0].material;
            }
            else
            {
                pantsHolder.GetChild(defaultItem.indexOfMesh).gameObject.SetActive(true);
                GlobalVariables.currentOutfit.pants = defaultItem;
                pantsHolder.GetChild(defaultItem.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = defaultItem.material;
            }
        } // ------

        // The pants holder stays hidden while a skirt is worn.
        pantsHolder.gameObject.SetActive(!bSkirt);
        // The dress holder is always hidden because a shirt cannot be worn over a dress.
        shirtsHolder.gameObject.SetActive(true);
        dressesHolder.gameObject.SetActive(false);
        shirtsHolder.GetChild(shirt.indexOfMesh).gameObject.SetActive(true);
        shirtsHolder.GetChild(shirt.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = shirt.material;
        // The shirt adds 1 once; replacing a dress removes its 1, and pants still active under the
        // dress add 1 back. A skirt under the dress keeps bSkirt false, so it is neither counted
        // nor shown.
        if (!bShirt)
        {
            bShirt = true;
            GlobalVariables.itemsUsed++;
        }
        if (bDress)
        {
            bDress = false;
            GlobalVariables.itemsUsed--;
            // The pants worn before the dress come back, so they are counted again.
            if (!pantsIsNull)
            {
                bPants = true;
                GlobalVariables.itemsUsed++;
            }
        }
    }
    /* ---===--- SHOES ---===--- */
    public void OpenShoesCategory()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_DressUpButtonClick();
        }
        // We want the scroll to animate in
        StartCoroutine(OpenShoesCategoryC());
    }

    /// <summary>
    /// Builds the shoe list; same order and per-item flow as the dress list, with ChangeShoes as
    /// the equip action.
    /// </summary>
    IEnumerator OpenShoesCategoryC()
    {
        scrollHolder.GetComponent<Animator>().SetTrigger("show");
        yield return new WaitForSeconds(0.4f);
        CleanScroll();
        DeselectCategories();
        DeselectChoices();

        categoryScroll.Find("ShoesCategory/Selected").gameObject.SetActive(true);
        selectionScroll.GetChild(0).GetChild(0).GetComponent<Image>().sprite = shoesCategoryData.items[0].icon;
        if (shoesCategoryData.items[0].Locked)
        {
            if (shoesCategoryData.items[0].lockType == LockType.Video)
            {
                selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(true);
            }
            else
            {
                selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(true);
                selectionScroll.GetChild(0).Find("LockedCoins/Text").GetComponent<Text>().text = shoesCategoryData.items[0].coins.ToString();
            }
        }
        else
        {
            selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
            selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
        }
        selectionScroll.GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
        // Item 0 handler for shoes: equips when unlocked, buys with coins after confirmation, or
        // after the video confirmation unlocks and saves at once.
        selectionScroll.GetChild(0).GetComponent<Button>().onClick.AddListener(delegate { if (!shoesCategoryData.items[0].Locked) { ChangeShoes(shoesCategoryData.items[0]); DeselectChoices(); selectionScroll.GetChild(0).GetChild(1).gameObject.SetActive(true); } else { if (shoesCategoryData.items[0].lockType == LockType.Video) { canvas.GetComponent<MenuManager>().ShowPopUpDialog("Unlock item", "Watch video to unlock item?", delegate { print("解锁99999999999999999999999"); shoesCategoryData.items[0].Locked = false; shoesCategoryData.SaveUnlocked(); selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false); selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false); }, delegate { }); }  else { canvas.GetComponent<MenuManager>().ShowPopUpDialog("Unlock?", "Unlock item for " + shoesCategoryData.items[0].coins + " coins?", delegate { if (GameBalance.Instance.SpendCoins(shoesCategoryData.items[0].coins)) { selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false); selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false); shoesCategoryData.items[0].Locked = false; shoesCategoryData.SaveUnlocked(); } else {
                                    canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("Sorry", "Not enough coins. Watch video ad to get 200 coins?", delegate { GameBalance.Instance.AddCoins(GameBalance.Instance.videoRewardCoins); }, delegate { });  } }, delegate { }); } } });
        // Clones for shoe items 1 onward, each with its own captured j and temp.
        for (int i = 1; i < shoesCategoryData.items.Count; i++)
        {
            GameObject temp = Instantiate(selectionScroll.GetChild(0).gameObject);
            int j = i; // Using j so each listener captures its own index
            temp.transform.SetParent(selectionScroll, false);
            temp.transform.GetChild(0).GetComponent<Image>().sprite = shoesCategoryData.items[i].icon;
            if (shoesCategoryData.items[i].Locked)
            {
                if (shoesCategoryData.items[i].lockType == LockType.Video)
                {
                    temp.transform.Find("LockedVideo").gameObject.SetActive(true);
                }
                else
                {
                    temp.transform.Find("LockedCoins").gameObject.SetActive(true);
                    temp.transform.Find("LockedCoins/Text").GetComponent<Text>().text = shoesCategoryData.items[i].coins.ToString();
                }
            }
            else
            {
                temp.transform.Find("LockedVideo").gameObject.SetActive(false);
                temp.transform.Find("LockedCoins").gameObject.SetActive(false);
            }
            temp.GetComponent<Button>().onClick.RemoveAllListeners();
            // A locked video shoe stores j with viewstate 6, matched by unlock6 against the shoe
            // category.
            temp.GetComponent<Button>().onClick.AddListener(delegate { if (!shoesCategoryData.items[j].Locked) { ChangeShoes(shoesCategoryData.items[j]); DeselectChoices(); temp.transform.GetChild(1).gameObject.SetActive(true); } else { if (shoesCategoryData.items[j].lockType == LockType.Video) { canvas.GetComponent<MenuManager>().ShowPopUpDialog("Unlock item?", "Watch video to unlock item?", delegate { print("解锁1010101010101010"); UIData._Instance.unlockindex = j; UIData._Instance.viewstate = 6; UIData._Instance.viewsuccess(); }, delegate { }); }  else { canvas.GetComponent<MenuManager>().ShowPopUpDialog("Unlock?", "Unlock item for " + shoesCategoryData.items[j].coins + " coins?", delegate { if (GameBalance.Instance.SpendCoins(shoesCategoryData.items[j].coins)) { temp.transform.Find("LockedVideo").gameObject.SetActive(false); temp.transform.Find("LockedCoins").gameObject.SetActive(false); shoesCategoryData.items[j].Locked = false; shoesCategoryData.SaveUnlocked(); } else { canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("Sorry", "Not enough coins. Watch video ad to get 200 coins?", delegate { UIData._Instance.viewstate = 1;  UIData._Instance.viewsuccess(); }, delegate { }); } }, delegate { }); } } });
        }
        // Scroll back to the start
        selectionScroll.parent.parent.GetComponent<ScrollRect>().normalizedPosition = Vector2.one;
    }

    /// <summary>
    /// Shoes are independent of the other categories: only the shoe holder and its meshes change,
    /// and the outfit type is left as it is.
    /// </summary>
    public void ChangeShoes(DressUpItem shoes)
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_DressUpButtonClick();
        }
        itemsChanged++;
        if (itemsChanged % 5 == 0 && SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_RandomPhrase();
        }
        PlayShoesParticle();
        GlobalVariables.currentOutfit.shoes = shoes;
        foreach (Transform t in shoesHolder)
        {
            t.gameObject.SetActive(false);
        }
        shoesHolder.gameObject.SetActive(true);
        shoesHolder.GetChild(shoes.indexOfMesh).gameObject.SetActive(true);
        shoesHolder.GetChild(shoes.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = shoes.material;
        // Shoes are counted once; none of the shown methods clears bShoes, so changing shoes never
        // lowers itemsUsed.
        if (!bShoes)
        {
            GlobalVariables.itemsUsed++;
            bShoes = true;
        }
    }

    public void HireStylist()
    {
        // Hands the scene change to the MenuManager on the canvas, loading the scene named
        // "HireStylist".
        canvas.GetComponent<MenuManager>().LoadSceneWithComingTransition("HireStylist");
    }

    /// <summary>
    /// Plays every child ParticleSystem of fullParticle, then Rebind resets its Animator so the
    /// "Particle" state starts again from the beginning even if it is still running.
    /// </summary>
    public void PlayParticle()
    {
        foreach(Transform t in fullParticle)
        {
            t.GetComponent<ParticleSystem>().Play();
        }
        fullParticle.GetComponent<Animator>().Rebind();
        fullParticle.GetComponent<Animator>().Play("Particle");
        
    }

    /// <summary>
    /// Shared by ChangePants and ChangeSkirt; the Transform must carry a ParticleSystem, or
    /// GetComponent returns null and Play fails.
    /// </summary>
    void PlayPantsSkirtParticle()
    {
        pantsAndSkirtParticle.GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// Used only by ChangeShoes.
    /// </summary>
    void PlayShoesParticle()
    {
        shoesParticle.GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// Used only by ChangeShirt.
    /// </summary>
    void PlayShirtParticle()
    {
        shirtParticle.GetComponent<ParticleSystem>().Play();
    }
}
