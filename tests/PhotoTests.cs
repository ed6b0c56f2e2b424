/*
 * Checks the photo-shoot and makeup-salon code. Filters run on bare textures, while the other
 * tests load a scene, drive it with Do commands (drag, click, send, wait) and read back
 * transforms, animator history, active flags, image colors and PlayerPrefs. Only the video-unlock
 * test calls Restart, to show that unlocks are read back from saved prefs.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PhotoTests : GameTest
{
    /// <summary>
    /// A 2x2 texture of a single color, so any pixel read afterwards shows the filter's per-pixel
    /// result.
    /// </summary>
    static Texture2D Filled(Color color)
    {
        Texture2D texture = new Texture2D(2, 2);
        texture.SetPixels(new[] { color, color, color, color });
        return texture;
    }

    static void AssertColor(Color expected, Color actual)
    {
        Assert.Equal(expected.r, actual.r, 3);
        Assert.Equal(expected.g, actual.g, 3);
        Assert.Equal(expected.b, actual.b, 3);
        Assert.Equal(expected.a, actual.a, 3);
    }

    [Fact]
    public void FiltersChangePixelsInPlace()
    {
        Texture2D texture = Filled(new Color(0.8f, 0.2f, 0.5f, 0.3f));
        // Red, green and blue get the offsets added and clamped to 0..1, and alpha is untouched:
        // 0.8+0.5 gives 1, 0.2-0.5 gives 0 and 0.5+0.1 gives 0.6. The same texture must come back,
        // applied exactly once.
        Assert.Same(texture, ((Filter)new ColorFilter(0.5f, -0.5f, 0.1f)).Execute(texture));
        AssertColor(new Color(1, 0, 0.6f, 0.3f), texture.GetPixel(1, 1));
        Assert.Equal(1, texture.applyCount);

        // Sepia forces alpha to 1. For white, blue is 0.272+0.534+0.131 = 0.937, while red and
        // green go past 1 and clamp.
        texture = ((Filter)new SepiaFilter()).Execute(Filled(new Color(1, 1, 1, 0.5f)));
        AssertColor(new Color(1, 1, 0.937f, 1), texture.GetPixel(0, 1));
        // This time the call is made without the Filter cast. Red is 0.393*0.2+0.769*0.4+0.189*0.1
        // = 0.4051, and green and blue come out the same way.
        texture = new SepiaFilter().Execute(Filled(new Color(0.2f, 0.4f, 0.1f)));
        AssertColor(new Color(0.4051f, 0.361f, 0.2811f, 1), texture.GetPixel(1, 0));
    }

    [Fact]
    public void TexCombinerBlendsIntoTheMaskedRegionAndWritesThePng()
    {
        Do("load PhotoShootingScene", "wait 0.1");
        Texture2D result = Get<TexCombiner>("TexCombiner").textureToFitIn;
        // Pixels (1,1) and (2,2) fall inside the masked region and take the blend, while (0,1) and
        // (3,2) lie outside it and keep another color.
        AssertColor(new Color(0.6f, 0.1f, 0.5f, 1), result.GetPixel(1, 1));
        AssertColor(new Color(0.6f, 0.1f, 0.5f, 1), result.GetPixel(2, 2));
        AssertColor(new Color(0.2f, 0.2f, 1, 1), result.GetPixel(0, 1));
        AssertColor(new Color(0.2f, 0.2f, 1, 1), result.GetPixel(3, 2));
        // The first four bytes are the PNG signature, so the file was encoded as PNG rather than
        // just created.
        byte[] png = File.ReadAllBytes(Path.Combine(Application.dataPath, "testKombinovana.png"));
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png[..4]);
    }

    [Fact]
    public void StickerMovesWithinLimitsTurnsScalesFadesAndIsDeleted()
    {
        Do("load PhotoShootingScene", "wait 0.1");
        Transform sticker = Find("Canvas/Sticker").transform;
        Do("drag Canvas/Sticker 300 400 900 1000");
        Assert.Equal(new Vector3(6, 8, 10), sticker.position);
        Do("drag Canvas/Sticker 500 500 200 50");
        Assert.Equal(new Vector3(2, 1, 10), sticker.position);

        // The corner handle scales and rotates the sticker together. The Rect height is expected
        // at 120 at scale 1.2, and the Delete button stays upright at 0 degrees.
        Do("drag Canvas/Sticker/RotationAndResize 300 100 260 100");
        Assert.Equal(1.2f, sticker.localScale.x, 3);
        Assert.Equal(323f, sticker.eulerAngles.z, 1);
        Assert.Equal(120f, ((RectTransform)sticker.Find("Rect")).sizeDelta.y, 3);
        Assert.Equal(0f, sticker.Find("Delete").eulerAngles.z, 3);
        Do("drag Canvas/Sticker/RotationAndResize 300 100 900 100");
        Assert.Equal(1.75f, sticker.localScale.x, 3);
        Do("drag Canvas/Sticker/RotationAndResize 300 100 210 100");
        Assert.Equal(0.9f, sticker.localScale.x, 3);
        // Dragging the Delete button must not move the sticker.
        Do("drag Canvas/Sticker/Delete 300 100 900 900");
        Assert.Equal(new Vector3(2, 1, 10), sticker.position);

        // After 1.5 idle seconds a click brings the frame back to full opacity. After 1.5 seconds
        // more, Delete has faded out, yet clicking it still destroys the sticker.
        Do("wait 1.5", "click Canvas/Sticker");
        Assert.Equal(1f, Get<Image>("Canvas/Sticker/Rect").color.a);
        Do("wait 1.5");
        Assert.True(Get<Image>("Canvas/Sticker/Delete").color.a <= 0);
        Do("click Canvas/Sticker/Delete");
        Assert.Null(Find("Canvas/Sticker"));
    }

    [Fact]
    public void AnimationEventsSwapTheCameraIcons()
    {
        Do("load PhotoShootingScene", "send Canvas/AnimationHolder SelfieCamera");
        Assert.True(Active("Canvas/AnimationHolder/BottomUI/ChangeCamera/Icon2"));
        Assert.False(Active("Canvas/AnimationHolder/BottomUI/ChangeCamera/Icon"));
        Do("send Canvas/AnimationHolder RearCamera");
        Assert.False(Active("Canvas/AnimationHolder/BottomUI/ChangeCamera/Icon2"));
        Assert.True(Active("Canvas/AnimationHolder/BottomUI/ChangeCamera/Icon"));
    }

    [Fact]
    public void MakeUpChoiceRunsItsButtonHidesTheTutorialAndOpensTheEyes()
    {
        Do("load MakeUpSalon", "click Canvas/MakeUpChoice");
        Assert.Contains("play OpenEyes", Get<Animator>("Girl").history);
        // EndDrag keeps the tutorial root active and hides only its Hand and Arrow.
        Do("send Canvas/MakeUpChoice EndDrag");
        Assert.True(Active("Canvas/MakeUpTutorial"));
        Assert.False(Active("Canvas/MakeUpTutorial/Hand"));
        Assert.False(Active("Canvas/MakeUpTutorial/Arrow"));
        Assert.True(SoundManager.Instance.ActionCompletedSound.isPlaying);
    }

    [Fact]
    public void TargetRaisesDoneWhenItsTriggerIsEntered()
    {
        Do("load MakeUpSalon", "wait 0.1");
        int done = 0;
        Get<TargetCondition_DragToPlace>("Target").event_TargetDone.AddListener(() => done++);
        // An exit does not raise event_TargetDone, and one enter raises it exactly once.
        Do("send Target OnTriggerExit");
        Assert.Equal(0, done);
        Do("send Target OnTriggerEnter");
        Assert.Equal(1, done);
        Assert.False(Active("Canvas/MakeUpTutorial/Hand"));
    }

    [Fact]
    public void SalonVideoUnlocksSaveAndHideOverlaysAndSurviveARestart()
    {
        // Each tuple holds a scene, its rows path, a viewstate range and a key prefix. state -
        // first + 1 numbers the key, so state 15 writes Hair1Unlocked and state 18 writes
        // Stickers2Unlocked.
        foreach (var (scene, rows, first, last, asset) in new[] {
            ("MakeUpSalon", "Canvas/MakeUp", 7, 14, "MakeUp"), ("HairSalon", "Canvas/Hair", 15, 16, "Hair"),
            ("PhotoShootingScene", "Canvas/AnimationHolder/Stickers", 17, 18, "Stickers") })
        {
            for (int state = first; state <= last; state++)
            {
                Do("load " + scene, "wait 0.1");
                Assert.True(Active(rows + "/SelectionScrollView/Viewport/Content/#2/LockedVideo"));
                UIData._Instance.viewstate = state;
                UIData._Instance.unlockindex = 2;
                Do("send UIData viewsuccess");
                AssertUnlockedRow(rows + "/SelectionScrollView/Viewport/Content/#2");
                Assert.Equal("0,2,", PlayerPrefs.GetString(asset + (state - first + 1) + "Unlocked"));
            }
        }
        // State 18 saved Stickers2Unlocked, so after the restart stickersData2 has sticker 2
        // unlocked and sticker 1 still locked.
        Restart();
        Do("load PhotoShootingScene", "wait 0.1");
        PhotoShootingManager manager = Get<PhotoShootingManager>("PhotoShootingManager");
        Assert.False(Field<StickerData>(manager, "stickersData2").stickers[2].locked);
        Assert.True(Field<StickerData>(manager, "stickersData2").stickers[1].locked);
    }
}
