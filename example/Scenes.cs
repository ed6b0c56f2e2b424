/*
 * Builds each scene in code, as the scene files would: the objects, names and paths the scripts
 * look up, their components and serialized fields, and the buttons' scene-wired listeners. A
 * scene's roots stay inactive while they are filled, so every script wakes with its fields set.
 * Art is blank placeholders: named sprites, materials, clips and small textures.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Build picks one builder by scene name, and Player calls it each time a scene loads. Each builder
/// makes roots with Root and the objects below them with Make, Label and Tap, and wires components
/// through their public fields or through Set. The roots are collected in the shared roots list and
/// switched on together once the builder returns. Canvas, Character, Clothes and SalonRows give the
/// scenes the same layouts that the managers index into. Make reuses any object already at a path,
/// so builders can name a branch more than once and extend it.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Holds the roots made during the current Build only; Build empties it after switching them
    /// on.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();

    public static void Build(string scene)
    {
        switch (scene)
        {
            case "SplashScene": SplashScene(); break;
            case "HomeScene": HomeScene(); break;
            case "DressUp": DressUp(); break;
            case "HireStylist": HireStylist(); break;
            case "LikeDislikeFashionStylistChoice": LikeDislike(); break;
            case "MakeUpSalon": MakeUpSalon(); break;
            case "HairSalon": HairSalon(); break;
            case "ChoosePhotoshootingLocation": ChooseLocation(); break;
            case "PhotoShootingScene": PhotoShooting(); break;
            case "Contest": Contest(); break;
            default: Debug.LogError("No scene named " + scene); break;
        }
        // The roots switch on in the order Root made them, so in the splash scene UIData is
        // activated before SoundManager, GameBalance, GlobalRanking and SplashScene.
        foreach (GameObject root in roots) root.SetActive(true);
        // Without this, the next scene's Build would also reactivate this scene's roots.
        roots.Clear();
    }

    static void SplashScene()
    {
        // UIData gets no fields here, so it wakes with its defaults.
        Root("UIData").AddComponent<UIData>();

        GameObject sounds = Root("SoundManager");
        SoundManager soundManager = sounds.AddComponent<SoundManager>();
        // Each public AudioSource field of SoundManager gets its own child object named after the
        // field, playing a clip of the same name. New fields of that type are filled without
        // changes here.
        foreach (FieldInfo field in typeof(SoundManager).GetFields())
        {
            if (field.FieldType == typeof(AudioSource)) field.SetValue(soundManager, Sound(sounds, field.Name));
        }
        soundManager.phrases = new List<AudioSource> { Sound(sounds, "Phrase1"), Sound(sounds, "Phrase2"), Sound(sounds, "Phrase3") };
        // An empty list rather than null.
        soundManager.shouts = new List<AudioSource>();

        // These values replace the field defaults, for example videoRewardCoins 200 and a stylist
        // hire price of 150.
        GameBalance balance = Root("GameBalance").AddComponent<GameBalance>();
        balance.videoRewardCoins = 200;
        balance.firstPlaceReward = 300;
        balance.secondPlaceReward = 200;
        balance.thirdPlaceReward = 100;
        balance.hireStylistPrice = 150;

        // rivals is private, so it goes through Set. GlobalRanking copies these five entries only
        // when no ranking has been saved yet.
        Set(Root("GlobalRanking").AddComponent<GlobalRanking>(), "rivals", new List<NameAndScore> {
            new NameAndScore { name = "Ava", score = 2400 }, new NameAndScore { name = "Mia", score = 1500 },
            new NameAndScore { name = "Zoe", score = 900 }, new NameAndScore { name = "Lily", score = 400 },
            new NameAndScore { name = "Emma", score = 100 } });

        Root("SplashScene").AddComponent<SplashScene>();
    }

    static void HomeScene()
    {
        GameObject canvas = Canvas();
        HomeSceneManager home = Root("HomeSceneManager").AddComponent<HomeSceneManager>();
        // The name popup starts hidden.
        GameObject popUp = Make(canvas, "PopUps/PopUpEnterYourName", false);
        NameInput nameInput = popUp.AddComponent<NameInput>();
        nameInput.input = Label(popUp, "AnimationHolder/Body/NameInput/Text", "");
        // The OK button first passes the input label to SaveName, then hides the popup. Both
        // lambdas capture the locals of this call.
        nameInput.ok = Tap(popUp, "AnimationHolder/Body/ButtonOk", delegate { home.SaveName(nameInput.input); popUp.SetActive(false); });
        Tap(canvas, "adsBtn", home.buy);
        // The MenuManager is looked up when the button is clicked; Canvas added it to this same
        // object.
        Tap(canvas, "PlayButton", delegate { canvas.GetComponent<MenuManager>().LoadSceneWithComingTransition("DressUp"); });
    }

    static void DressUp()
    {
        GameObject canvas = Canvas();
        GameObject dressUp = Make(canvas, "DressUp");
        DressUpManager manager = dressUp.AddComponent<DressUpManager>();

        GameObject scrollHolder = Make(dressUp, "ScrollHolder");
        scrollHolder.AddComponent<Animator>();
        ScrollRect selection = Make(scrollHolder, "SelectionScrollView").AddComponent<ScrollRect>();
        // Only one unlocked row is built here, under the selection list that the arrows scroll.
        Row(Make(scrollHolder, "SelectionScrollView/Viewport/Content"), "Item", false, false);
        GameObject categories = Make(scrollHolder, "CategoryScrollView/Viewport/Content");
        Tab(categories, "DressCategory", manager.OpenDressesCategory);
        Tab(categories, "PantsCategory", manager.OpenPantsCategory);
        Tab(categories, "SkirtCategory", manager.OpenSkirtsCategory);
        Tab(categories, "ShirtCategory", manager.OpenShirtsCategory);
        Tab(categories, "ShoesCategory", manager.OpenShoesCategory);
        // Both arrows scroll the same ScrollRect; one is marked up and the other down.
        ArrowScroller up = Make(scrollHolder, "ArrowUp").AddComponent<ArrowScroller>();
        up.up = true;
        up.scroll = selection;
        ArrowScroller down = Make(scrollHolder, "ArrowDown").AddComponent<ArrowScroller>();
        down.down = true;
        down.scroll = selection;
        Tap(dressUp, "HireStylistButton", manager.HireStylist);

        // Without hair, the character gets five holders: Dresses, Pants, Skirts, Shirts and Shoes.
        GameObject character = Character(false);
        character.AddComponent<Rotator>().rotationObject = character.transform;
        GameObject particles = Root("Particles");
        GameObject full = Make(particles, "Full");
        full.AddComponent<Animator>();
        Make(full, "Stars").AddComponent<ParticleSystem>();
        Make(full, "Hearts").AddComponent<ParticleSystem>();
        // Make puts these three beside Full under the Particles root; the Find calls below rely on
        // those names.
        foreach (string name in new[] { "PantsAndSkirt", "Shirt", "Shoes" }) Make(particles, name).AddComponent<ParticleSystem>();

        // With this suffix, a holder named Shoes sets shoesHolder to itself and shoesCategoryData
        // to a fresh Clothes("Shoes").
        SetOutfitFields(manager, character, "CategoryData");
        Set(manager, "fullParticle", full.transform);
        Set(manager, "pantsAndSkirtParticle", particles.transform.Find("PantsAndSkirt"));
        Set(manager, "shirtParticle", particles.transform.Find("Shirt"));
        Set(manager, "shoesParticle", particles.transform.Find("Shoes"));
    }

    static void HireStylist()
    {
        GameObject canvas = Canvas();
        StylistManager stylist = Root("StylistManager").AddComponent<StylistManager>();
        // A button with no listener; the next line adds a TextMeshPro child to the same object
        // through Make.
        Tap(canvas, "HireStylist", null);
        Make(canvas, "HireStylist/Text").AddComponent<TextMeshProUGUI>();
        Tap(canvas, "Bag", stylist.BagClicked);
        GameObject character = Character(true);
        Set(stylist, "dressesCategory", Clothes("Dresses"));
        Set(stylist, "pantsCategory", Clothes("Pants"));
        Set(stylist, "skirtsCategory", Clothes("Skirts"));
        Set(stylist, "shirtCategory", Clothes("Shirts"));
        Set(stylist, "shoesCategory", Clothes("Shoes"));
        // A null suffix sets only the holder fields. The Hair holder therefore needs a hairHolder
        // field on StylistManager, or Set fails.
        SetOutfitFields(stylist, character, null);
    }

    static void LikeDislike()
    {
        GameObject canvas = Canvas();
        LikeDislikeManager manager = Root("LikeDislikeManager").AddComponent<LikeDislikeManager>();
        SetOutfitFields(manager, Character(true), null);
        Tap(canvas, "Like", manager.Liked);
        Tap(canvas, "Dislike", manager.Disliked);
    }

    static void MakeUpSalon()
    {
        GameObject canvas = Canvas();
        MakeUpManager manager = Root("MakeUpManager").AddComponent<MakeUpManager>();
        List<Category> makeUp = new List<Category>();
        // MakeUp1 to MakeUp8 fill indices 0 to 7, which MakeUpManager's unlock7 to unlock14 use in
        // that order.
        for (int i = 1; i <= 8; i++) makeUp.Add(Clothes("MakeUp" + i));
        Set(manager, "makeUpCategoriesData", makeUp);
        // Row i of this list matches item i of each category: row 1 carries the coin lock and row
        // 2 the video lock, as Clothes locks its items.
        Set(manager, "selectionScroll", SalonRows(canvas, "MakeUp"));
        GameObject girl = Root("Girl");
        Set(manager, "characterAnimator", girl.AddComponent<Animator>());
        Make(canvas, "MakeUpTutorial/Hand");
        Make(canvas, "MakeUpTutorial/Arrow");
        GameObject choice = Make(canvas, "MakeUpChoice");
        choice.AddComponent<Image>();
        DraggableMakeUpChoice draggable = choice.AddComponent<DraggableMakeUpChoice>();
        // Tapping the draggable choice calls its OpenEyes.
        choice.AddComponent<Button>().onClick.AddPersistentListener(draggable.OpenEyes);
        // When the Target's done event fires, the choice's EndDrag runs.
        Root("Target").AddComponent<TargetCondition_DragToPlace>().event_TargetDone.AddPersistentListener(draggable.EndDrag);
        Tap(canvas, "HireStylistButton", delegate { canvas.GetComponent<MenuManager>().LoadSceneWithComingTransition("HireStylist"); });
    }

    static void HairSalon()
    {
        GameObject canvas = Canvas();
        // The manager sits on a root named HairSalon, and its two categories back unlock15 and
        // unlock16.
        HairSalonManager manager = Root("HairSalon").AddComponent<HairSalonManager>();
        Set(manager, "hairCategoryData1", Clothes("Hair1"));
        Set(manager, "hairCategoryData2", Clothes("Hair2"));
        Set(manager, "selectionScroll", SalonRows(canvas, "Hair"));
        Tap(canvas, "HireStylistButton", delegate { canvas.GetComponent<MenuManager>().LoadSceneWithComingTransition("HireStylist"); });
    }

    static void ChooseLocation()
    {
        GameObject canvas = Canvas();
        ChoosePhotoshootingLocationManager manager = Root("LocationManager").AddComponent<ChoosePhotoshootingLocationManager>();
        // Sprites and prices pair by index: Beach is free, Park costs 100, Studio 250 and Runway
        // 500.
        manager.locations = new List<Sprite> { new Sprite("Beach"), new Sprite("Park"), new Sprite("Studio"), new Sprite("Runway") };
        manager.prices = new List<int> { 0, 100, 250, 500 };
        manager.imageToChange = Make(canvas, "Location").AddComponent<Image>();
        manager.priceText = Label(canvas, "Price", "");
        Tap(canvas, "Next", manager.NextBG);
        Tap(canvas, "Previous", manager.PrevBG);
        Tap(canvas, "Choose", manager.ChooseLocation);
    }

    static void PhotoShooting()
    {
        GameObject canvas = Canvas();
        PhotoShootingManager manager = Root("PhotoShootingManager").AddComponent<PhotoShootingManager>();
        Set(manager, "stickersData1", Stickers("Stickers1"));
        Set(manager, "stickersData2", Stickers("Stickers2"));
        // This call already creates AnimationHolder under the canvas, so the Make below returns
        // that same object instead of adding a second one.
        Set(manager, "selectionScroll", SalonRows(canvas, "AnimationHolder/Stickers"));

        GameObject holder = Make(canvas, "AnimationHolder");
        holder.AddComponent<Animator>();
        holder.AddComponent<AnimationEvents>();
        Make(holder, "BottomUI/ChangeCamera/Icon").AddComponent<Image>();
        // Of the two camera icons, only Icon starts visible.
        Make(holder, "BottomUI/ChangeCamera/Icon2", false).AddComponent<Image>();

        GameObject sticker = Make(canvas, "Sticker");
        sticker.AddComponent<Image>();
        // All three points use z 10. The sticker's x 3 and y 4 lie inside the box from DragLimitBL
        // (1, 1) to DragLimitTR (6, 8).
        sticker.transform.position = new Vector3(3, 4, 10);
        Sticker script = sticker.AddComponent<Sticker>();
        Make(sticker, "Rect").AddComponent<Image>();
        ((RectTransform)sticker.transform.Find("Rect")).sizeDelta = new Vector2(100, 100);
        Make(sticker, "RotationAndResize").AddComponent<Image>();
        // The Delete button is a child of the sticker and calls DeleteSticker on that sticker's
        // script.
        Tap(sticker, "Delete", script.DeleteSticker);
        script.dragLimitBL = Make(canvas, "DragLimitBL").transform;
        script.dragLimitBL.position = new Vector3(1, 1, 10);
        script.dragLimitTR = Make(canvas, "DragLimitTR").transform;
        script.dragLimitTR.position = new Vector3(6, 8, 10);

        TexCombiner combiner = Root("TexCombiner").AddComponent<TexCombiner>();
        // A 4 by 4 white mask whose centre square, x and y from 1 to 2, is clear.
        combiner.mask = Pixels(4, 4, (x, y) => x >= 1 && x <= 2 && y >= 1 && y <= 2 ? Color.clear : Color.white);
        // A 2 by 2 texture, all red at half alpha, with a 4 by 4 opaque blue one below.
        combiner.textureThatsFitsIn = Pixels(2, 2, (x, y) => new Color(1, 0, 0, 0.5f));
        combiner.textureToFitIn = Pixels(4, 4, (x, y) => new Color(0.2f, 0.2f, 1));
    }

    static void Contest()
    {
        GameObject canvas = Canvas();
        ContestManager manager = Root("ContestManager").AddComponent<ContestManager>();
        manager.otherGirls = new List<Texture> { new Texture("Rival1"), new Texture("Rival2"), new Texture("Rival3") };
        GameObject contest = Make(canvas, "Contest");
        manager.animator = contest.AddComponent<Animator>();
        RawImage[] pics = new RawImage[3];
        for (int i = 0; i < 3; i++)
        {
            // The pictures are named Pic1 to Pic3. Each one's likes label starts at "0" and its
            // place label starts hidden.
            GameObject pic = Make(contest, "Pic" + (i + 1));
            pics[i] = pic.AddComponent<RawImage>();
            Label(pic, "LikesHolder/Text", "0");
            Label(pic, "PlaceText", "").gameObject.SetActive(false);
        }
        // pics[i] holds the picture named Pic(i+1).
        manager.pic1 = pics[0];
        manager.pic2 = pics[1];
        manager.pic3 = pics[2];

        GameObject board = Make(canvas, "PopUps/PopUpLeaderboard", false);
        PopUpLeaderboard leaderboard = board.AddComponent<PopUpLeaderboard>();
        Make(board, "AnimationHolder/Scroll").AddComponent<ScrollRect>();
        // The leaderboard fills this Content object, which sits under the ScrollRect made just
        // before it.
        Set(leaderboard, "contentTransform", Make(board, "AnimationHolder/Scroll/Content").transform);
        // The row templates hang under an inactive Prefabs object. Both rival variants get grey
        // text and the player row gets yellow text.
        GameObject prefabs = Make(board, "AnimationHolder/Prefabs", false);
        Set(leaderboard, "variant1", RankRow(prefabs, "Variant1", new Color(0.3f, 0.3f, 0.3f)));
        Set(leaderboard, "variant2", RankRow(prefabs, "Variant2", new Color(0.3f, 0.3f, 0.3f)));
        Set(leaderboard, "playerVariant", RankRow(prefabs, "PlayerVariant", new Color(1, 0.8f, 0)));
        // These two get an Image each but no Button.
        Make(board, "AnimationHolder/ButtonUp").AddComponent<Image>();
        Make(board, "AnimationHolder/ButtonDown").AddComponent<Image>();
    }

    // ---- parts shared by the scenes ----

    /// <summary>The Canvas with its MenuManager, a coin counter and the three popups MenuManager fills.</summary>
    static GameObject Canvas()
    {
        GameObject canvas = Root("Canvas");
        canvas.AddComponent<MenuManager>();
        GameObject coins = Make(canvas, "Coins");
        // The coin counter writes to a Text on its own object.
        coins.AddComponent<CurrencyHolder>().text = coins.AddComponent<Text>();
        foreach (string name in new[] { "PopUpDialog", "PopUpDialogNoCoins", "PopUpMessage" })
        {
            // Every popup starts inactive, and each gets a title label and a message label.
            GameObject popUp = Make(canvas, "PopUps/" + name, false);
            Label(popUp, "AnimationHolder/Body/Title", "");
            Label(popUp, "AnimationHolder/Body/Message", "");
            if (name == "PopUpMessage")
            {
                // foreach gives each pass its own popUp variable, so every OK button hides its own
                // popup.
                Tap(popUp, "AnimationHolder/Body/ButtonOk", delegate { popUp.SetActive(false); });
            }
            else
            {
                // Yes and No start without listeners.
                Tap(popUp, "AnimationHolder/Body/ButtonYes", null);
                Tap(popUp, "AnimationHolder/Body/ButtonNo", null);
            }
        }
        return canvas;
    }

    /// <summary>A character with one holder per garment, each holding three meshes.</summary>
    static GameObject Character(bool hair)
    {
        GameObject character = Root("Character");
        // The holders keep this order as children, and Hair comes last when asked for.
        foreach (string holder in hair ? new[] { "Dresses", "Pants", "Skirts", "Shirts", "Shoes", "Hair" } : new[] { "Dresses", "Pants", "Skirts", "Shirts", "Shoes" })
        {
            // Mesh0 to Mesh2 start inactive. This matches the indexOfMesh values 0 to 2 that
            // Clothes gives its items.
            for (int i = 0; i < 3; i++) Make(character, holder + "/Mesh" + i, false).AddComponent<SkinnedMeshRenderer>();
        }
        return character;
    }

    /// <summary>Sets the garment fields named like dressesHolder (and dressesCategoryData) from the character.</summary>
    static void SetOutfitFields(MonoBehaviour script, GameObject character, string categorySuffix)
    {
        // Only direct children of the character are visited. Each name is lowercased, so "Dresses"
        // becomes dressesHolder.
        foreach (Transform holder in character.transform)
        {
            string field = holder.name.ToLower();
            Set(script, field + "Holder", holder);
            // Each holder gets a fresh Category; none is shared with other scripts or scenes.
            if (categorySuffix != null) Set(script, field + categorySuffix, Clothes(holder.name));
        }
    }

    /// <summary>Three items: a free default one, one for 150 coins and one for a video.</summary>
    static Category Clothes(string name)
    {
        Category category = ScriptableObject.CreateInstance<Category>();
        category.name = name;
        category.items = new List<DressUpItem>();
        for (int i = 0; i < 3; i++)
        {
            // Item 0 is the default: unlocked, costs nothing. Item 1 is locked for 150 coins. Item
            // 2 is locked by video with coins 0.
            category.items.Add(new DressUpItem {
                indexOfMesh = i, isDefault = i == 0, icon = new Sprite(name + "Icon" + i), material = new Material(name + "Material" + i),
                Locked = i > 0, lockType = i == 2 ? LockType.Video : LockType.Coins, coins = i == 1 ? 150 : 0 });
        }
        return category;
    }

    static StickerData Stickers(string name)
    {
        StickerData data = ScriptableObject.CreateInstance<StickerData>();
        data.name = name;
        data.stickers = new List<StickerItem>();
        for (int i = 0; i < 3; i++)
        {
            // Sticker 0 is free, sticker 1 costs 100 coins and sticker 2 needs a video.
            data.stickers.Add(new StickerItem { locked = i > 0, lockType = i == 2 ? LockType.Video : LockType.Coins, price = i == 1 ? 100 : 0, sticker = new Sprite(name + i) });
        }
        return data;
    }

    /// <summary>A salon's selection list of three rows; the second waits for coins, the third for a video.</summary>
    static Transform SalonRows(GameObject canvas, string path)
    {
        GameObject content = Make(canvas, path + "/SelectionScrollView/Viewport/Content");
        // For i of 0, 1 and 2, only row 1 shows LockedCoins and only row 2 shows LockedVideo.
        for (int i = 0; i < 3; i++) Row(content, "Item", i == 2, i == 1);
        return content.transform;
    }

    /// <summary>A selection row: child 0 the icon, child 1 the selection marker, then the lock overlays.</summary>
    static void Row(GameObject content, string name, bool lockedVideo, bool lockedCoins)
    {
        // Made with new GameObject rather than Make, because Make would find the earlier row named
        // Item and return it instead of adding a sibling.
        GameObject row = new GameObject(name);
        row.transform.SetParent(content.transform, false);
        row.AddComponent<Image>();
        row.AddComponent<Button>();
        // The children are made in order, so the icon is child 0 and the selection marker child 1.
        Make(row, "Icon").AddComponent<Image>();
        Make(row, "Selected", false);
        Make(row, "LockedVideo", lockedVideo);
        // The coin overlay's label reads "150" only when that overlay is shown.
        Label(Make(row, "LockedCoins", lockedCoins), "Text", lockedCoins ? "150" : "");
    }

    static void Tab(GameObject categories, string name, UnityAction open)
    {
        Tap(categories, name, open);
        // Each category tab has a hidden Selected marker under its button.
        Make(categories, name + "/Selected", false);
    }

    static GameObject RankRow(GameObject parent, string name, Color textColor)
    {
        GameObject row = Make(parent, name);
        row.AddComponent<Image>().sprite = new Sprite(name + "Background");
        // Place, Name and Points labels share the row's text colour, and the caller can find them
        // by those names.
        foreach (string text in new[] { "Place", "Name", "Points" }) Label(row, text, "").color = textColor;
        return row;
    }

    static AudioSource Sound(GameObject parent, string name)
    {
        AudioSource source = Make(parent, name).AddComponent<AudioSource>();
        // The clip takes the object's name.
        source.clip = new AudioClip(name);
        return source;
    }

    static Texture2D Pixels(int width, int height, Func<int, int, Color> pixel)
    {
        Texture2D texture = new Texture2D(width, height);
        // Rows run bottom to top, with y outermost, and each pixel comes from the callback.
        for (int y = 0; y < height; y++)
            for (int x = 0; x < width; x++) texture.SetPixel(x, y, pixel(x, y));
        return texture;
    }

    // ---- building blocks ----

    static GameObject Root(string name)
    {
        GameObject root = new GameObject(name);
        // Roots start inactive, and Build switches them on.
        root.SetActive(false);
        roots.Add(root);
        return root;
    }

    /// <summary>The object at path under parent, made (with any missing parents) when not there yet.</summary>
    static GameObject Make(GameObject parent, string path, bool active = true)
    {
        GameObject current = parent;
        foreach (string part in path.Split('/'))
        {
            // Each segment holds no slash, so only direct children are searched and the first name
            // match wins.
            Transform found = current.transform.Find(part);
            if (found == null)
            {
                found = new GameObject(part).transform;
                // Missing parents are made active; only the last object gets the requested state.
                found.SetParent(current.transform, false);
            }
            current = found.gameObject;
        }
        // This also applies to an object that already existed. A later Make of the same path with
        // the default re-activates an object made hidden.
        current.SetActive(active);
        return current;
    }

    static Text Label(GameObject parent, string path, string text)
    {
        // Label returns the Text, so callers can colour it or hide its object.
        Text label = Make(parent, path).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A button whose onClick runs the given listener, wired as the scene wires it.</summary>
    static Button Tap(GameObject parent, string path, UnityAction onClick)
    {
        GameObject go = Make(parent, path);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        // A null listener leaves the button without a listener, as the scene's Yes, No and
        // HireStylist buttons are.
        if (onClick != null) button.onClick.AddPersistentListener(onClick);
        return button;
    }

    /// <summary>
    /// Instance fields only, whether public or not.
    /// </summary>
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>Sets a serialized field, private ones too, as the scene file would.</summary>
    static void Set(object target, string field, object value)
    {
        // GetField returns null for an unknown name, and SetValue on that throws. It also finds no
        // private field declared on a base class of the target's type.
        target.GetType().GetField(field, Any).SetValue(target, value);
    }
}
