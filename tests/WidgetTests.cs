/*
 * Exercises scene components through the Host test harness. Each test resets the Engine, builds
 * GameObjects inside Host.Load, advances frames with Host.Step or Host.RunFor, and asserts on
 * transforms, materials, audio and UI state. The tests cover the dynamic camera and its shake,
 * per-frame visual effects, explosions and projectiles, input-driven splashes and camera rigs,
 * scroll-snap examples, TextMeshPro validators, dropdown, recyclable list and menu button samples,
 * and self-destroying cards. Private serialized fields are read by reflection through Field.
 */
using System.Collections.Generic;
using System.Reflection;
using DanielLochner.Assets.SimpleScrollSnap;
using DG.Tweening;
using PolyAndCode.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelriDor.U3DJapaneseFont.Demo;
using Xunit;

public class WidgetTests
{
    /// <summary>A serialized private field, as the inspector shows it.</summary>
    internal static T Field<T>(object target, string name) =>
        (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);

    /// <summary>
    /// The tolerance is 0.01 world units. The failure message prints both vectors so drift can be
    /// read at a glance.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);

    /// <summary>
    /// Advances exactly the given number of frames; zero or a negative count runs none.
    /// </summary>
    static void Steps(int frames)
    {
        for (int i = 0; i < frames; i++) Host.Step();
    }

    /// <summary>
    /// Writes the isDynamic pref before loading, because the tests expect it to decide whether the
    /// camera moves. It then builds a main camera at (0, 0, -15) with CameraWork, CameraShake and a
    /// VfxHandlerScript, and runs one Step before returning.
    /// </summary>
    static (CameraWork, CameraShake) DynamicCamera(int isDynamic)
    {
        PlayerPrefs.SetInt("isDynamic", isDynamic);
        CameraWork work = null;
        CameraShake shake = null;
        Host.Load(() =>
        {
            var camera = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            camera.transform.position = new Vector3(0, 0, -15);
            work = camera.gameObject.AddComponent<CameraWork>();
            work.cam = camera;
            // Each path has three points. The first test looks for the last point of pathval2,
            // pathval and pathval3 among the recorded positions.
            work.pathval2 = new[] { new Vector3(-1, 0, -15), new Vector3(-2, 0, -14), new Vector3(-2, -1, -13) };
            work.pathval = new[] { new Vector3(-2, -2, -13), new Vector3(-1, -2, -12), new Vector3(0, -2, -12) };
            work.pathval3 = new[] { new Vector3(0, -1, -12), new Vector3(0, 0, -12), new Vector3(0, 1, -12) };
            shake = camera.gameObject.AddComponent<CameraShake>();
            new GameObject("VfxHandler").AddComponent<VfxHandlerScript>();
        });
        Host.Step();
        return (work, shake);
    }

    // J1: focusing the player's row runs the camera along its paths, zooms in to z -10, then moves
    // back to (0, 0, -15) at field of view 50; a creature's hit shakes it along x and back.
    [Fact]
    public void DynamicCameraRunsItsPathsMovesBackAndShakes()
    {
        Engine.Fresh();
        var (work, shake) = DynamicCamera(1);
        work.FocusPlayerRowCard();
        // Right after FocusPlayerRowCard, shaking is expected to be disabled until the camera
        // motion completes.
        Assert.False(shake.canIPlayAnimation);
        var seen = new List<Vector3>();
        // Recording 300 frames lets each path end point and the zoomed point (0, 1, -10) be found
        // anywhere in the trace, rather than at fixed frames.
        for (int i = 0; i < 300; i++)
        {
            Host.Step();
            seen.Add(work.transform.position);
        }
        foreach (Vector3 stop in new[] { work.pathval2[2], work.pathval[2], work.pathval3[2], new Vector3(0, 1, -10) })
            Assert.Contains(seen, p => Vector3.Distance(p, stop) < 0.01f);
        Near(new Vector3(0, 0, -15), work.transform.position);
        // Checks that the rotated up vector matches world up, so no tilt is left over.
        Near(Vector3.zero, work.transform.rotation * Vector3.up - Vector3.up);
        Assert.Equal(50f, work.cam.fieldOfView, 3);
        Assert.True(shake.canIPlayAnimation);

        // This object carries a BoardCreature component. The second test passes a plain Card
        // object and expects no shake.
        shake.cameraShakem(new GameObject("Creature", typeof(BoardCreature)));
        Steps(6);
        // After 6 frames the shake is expected to have moved x only, with y still 0. The 20
        // further frames bring the camera back to its start.
        Assert.NotEqual(0f, work.transform.position.x);
        Assert.Equal(0f, work.transform.position.y);
        Steps(20);
        Near(new Vector3(0, 0, -15), work.transform.position);
    }

    // J1: with "isDynamic" off nothing moves; a top-down transition tilts the camera and moves it
    // back 2.5 s later; only board creatures shake it.
    [Fact]
    public void CameraStaysStillWhenNotDynamicAndTopDownTransitionReturns()
    {
        Engine.Fresh();
        var (work, shake) = DynamicCamera(0);
        // With isDynamic 0, the focus, the top-down transition and a shake from a non-creature are
        // all expected to leave the camera in place over 2 s.
        work.FocusPlayerRowCard();
        work.TopDownTransitionPlayer();
        shake.cameraShakem(new GameObject("Card"));
        Host.RunFor(2f);
        Near(new Vector3(0, 0, -15), work.transform.position);

        // Setting the field directly, after startup, is expected to enable the transition.
        work.isDynamic = 1;
        work.TopDownTransitionEnemy();
        Host.RunFor(2f);
        Near(new Vector3(0, -1, -10), work.transform.position);
        // Unity reports Euler angles in 0–360, so 347° is the same tilt as −13° about x.
        Assert.Equal(347f, work.transform.eulerAngles.x, 1);
        // The 2 s plus 1.6 s passes the 2.5 s return delay, with time left for the move back.
        Host.RunFor(1.6f);
        Near(new Vector3(0, 0, -15), work.transform.position);
    }

    // J2: the per-frame effects after one second: billboard faces the camera's way, the UV
    // scrollers' offsets have moved by their speeds, the rotators have turned, the environment
    // matrix follows time.
    [Fact]
    public void PerFrameEffectsMoveWithTime()
    {
        Engine.Fresh();
        Transform billboard = null, tazoRotate = null, sampleScene = null;
        Renderer uv2 = null, scroller = null, tazoScroller = null;
        TextMeshPro envText = null;
        Host.Load(() =>
        {
            // The camera's 30° yaw is the rotation the billboard is expected to copy.
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.rotation = Quaternion.Euler(0, 30, 0);
            billboard = new GameObject("BillBoard", typeof(BillBoard)).transform;
            uv2 = new GameObject("UV2", typeof(EFX_AnimationUV2)).AddComponent<MeshRenderer>();
            scroller = new GameObject("Scroller", typeof(New_UVScroller)).AddComponent<MeshRenderer>();
            tazoScroller = new GameObject("TazoScroller").AddComponent<MeshRenderer>();
            tazoScroller.gameObject.AddComponent<tazo_UVScroller>();
            tazoRotate = new GameObject("Rotate").AddComponent<tazo_rotate>().transform;
            tazoRotate.GetComponent<tazo_rotate>().rotate_y = 90;
            sampleScene = new GameObject("Sample", typeof(SampleScene)).transform;
            envText = new GameObject("EnvText").AddComponent<TextMeshPro>();
            envText.gameObject.AddComponent<EnvMapAnimator>().RotationSpeeds = new Vector3(0, 30, 0);
        });
        // These 60 frames stand for the one second over which the asserted offsets and angles are
        // computed.
        Steps(60);

        Assert.Equal(Quaternion.Euler(0, 30, 0), billboard.rotation);
        Assert.Equal(0.5f, uv2.material.mainTextureOffset.x, 3);
        Assert.Equal(0.5f, scroller.material.mainTextureOffset.y, 3);
        Assert.Equal(0.5f, tazoScroller.material.GetTextureOffset("_MainTex").y, 3);
        Assert.Equal(90f, tazoRotate.localEulerAngles.y, 1);
        Assert.Equal(10f, sampleScene.localEulerAngles.y, 1);
        Matrix4x4 env = envText.fontSharedMaterial.GetMatrix("_EnvMatrix");
        // A rotation about y puts cos θ in m00, so m00 is compared with cos of 30°/s times the
        // elapsed time.
        Assert.Equal(Mathf.Cos(Time.time * 30 * Mathf.Deg2Rad), env.m00, 4);
    }

    // J2: the explosion pushes the bodies within its radius and plays a sound; a projectile flies
    // at its velocity and on a hit leaves an explosion and its trail; the launcher makes one
    // fireball at a time; SelfDestruct removes its object after its delay.
    [Fact]
    public void ExplosionsProjectilesAndSelfDestruct()
    {
        Engine.Fresh();
        var clip = new AudioClip { name = "boom" };
        Rigidbody near = null, far = null;
        Projectile projectile = null;
        CreateProjectile launcher = null;
        GameObject doomed = null;
        Host.Load(() =>
        {
            // Each body has a Collider so the explosion can find it, and no gravity, so any
            // velocity it gains comes from the explosion.
            Rigidbody Body(float x)
            {
                var body = new GameObject("Body", typeof(Collider)).AddComponent<Rigidbody>();
                body.useGravity = false;
                body.transform.position = new Vector3(x, 0, 0);
                return body;
            }
            // At x = 2 the body is inside the 5-unit radius. At x = 20 it is outside and must stay
            // still.
            near = Body(2);
            far = Body(20);
            var explosion = new GameObject("Explosion").AddComponent<EFX_Explosion>();
            explosion.Force = 10;
            explosion.Radius = 5;
            explosion.Sounds = new[] { clip };

            projectile = new GameObject("Projectile").AddComponent<Projectile>();
            projectile.gameObject.AddComponent<Rigidbody>().useGravity = false;
            new GameObject("Trail").transform.SetParent(projectile.transform);
            projectile.Velocity = new Vector2(3, 0);
            // Instances of this prefab are named "Hit(Clone)", which the test later looks up by
            // name.
            projectile.ExplosionPrefab = Host.Prefab("Hit", go => { });

            launcher = new GameObject("Launcher").AddComponent<CreateProjectile>();
            launcher.Fireball = Host.Prefab("Fireball", go => go.AddComponent<Rigidbody>()).GetComponent<Rigidbody>();
            doomed = new GameObject("Doomed");
            doomed.AddComponent<SelfDestruct>().selfdestruct_in = 1.5f;
        });
        Host.Step();
        // Both x and y velocity must be positive: the body is pushed away from the explosion at
        // the origin and also lifted.
        Assert.True(near.velocity.x > 0 && near.velocity.y > 0);
        Assert.Equal(Vector3.zero, far.velocity);
        Assert.Contains(clip, AudioSource.clipsPlayedAtPoint);

        Host.RunFor(1.1f);
        Vector3 hit = projectile.transform.position;
        // With velocity (3, 0) per second, x is expected at 3·Time.time; for example, about 3.3 at
        // 1.1 s.
        Assert.Equal(3 * Time.time, hit.x, 3);
        Transform trail = projectile.transform.GetChild(0);
        // The collision is delivered by SendMessage. One frame later the projectile is expected to
        // be destroyed, its trail unparented, and a Hit clone placed at the recorded position.
        projectile.SendMessage("OnCollisionEnter", new Collision());
        Host.Step();
        Assert.True(projectile == null);
        Assert.Null(trail.parent);
        Assert.Equal(hit, GameObject.Find("Hit(Clone)").transform.position);
        // The launcher is expected to hold exactly one fireball child at a time. Destroying that
        // child lets a different one appear within a second.
        Assert.Equal(1, launcher.transform.childCount);
        Assert.True(doomed != null);

        // By about 2.2 s in total, the 1.5 s SelfDestruct delay has passed.
        Host.RunFor(1f);
        Assert.True(doomed == null);
        Assert.Equal(1, launcher.transform.childCount);
        Transform first = launcher.transform.GetChild(0);
        Object.Destroy(first.gameObject);
        Host.RunFor(1f);
        Assert.Equal(1, launcher.transform.childCount);
        Assert.NotSame(first, launcher.transform.GetChild(0));
        Host.RunFor(1f);
        // The detached trail is checked gone three seconds after the hit, and the Hit clone four
        // seconds after it.
        Assert.True(trail == null);
        Host.RunFor(1f);
        Assert.Null(GameObject.Find("Hit(Clone)"));
    }

    // J2: Fire1 and Fire2 show their splash for 3.5 s and 2.1 s; the demo camera rigs turn with
    // the axis up to their limit and R resets them; GoFade loads its scene after the fade.
    [Fact]
    public void InputDrivenEffectsAndSceneFade()
    {
        Engine.Fresh();
        Big_Splash big = null;
        Small_Splash small = null;
        Transform forcePivot = null, plexusPivot = null;
        DemoScript demo = null;
        Host.Load(() =>
        {
            big = Host.Fill(new GameObject("Big").AddComponent<Big_Splash>());
            small = Host.Fill(new GameObject("Small").AddComponent<Small_Splash>());
            forcePivot = new GameObject("ForcePivot").transform;
            new GameObject("ForceRig").AddComponent<ParticleForceFieldsDemo_CameraRig>().pivot = forcePivot;
            plexusPivot = new GameObject("PlexusPivot").transform;
            new GameObject("PlexusRig").AddComponent<ParticlePlexusDemo_CameraRig>().pivot = plexusPivot;
            demo = new GameObject("Demo").AddComponent<DemoScript>();
            demo.scene = "_Home";
        });
        Host.Step();
        // Both buttons are pressed in the same frame so the splashes can be timed side by side. At
        // 2.2 s Small's 2.1 s has passed but Big's 3.5 s has not; 1.4 s more reaches 3.6 s.
        Input.PressButton("Fire1");
        Input.PressButton("Fire2");
        Host.Step();
        Assert.True(big.BigSplash.activeSelf && small.SmallSplash.activeSelf);
        Host.RunFor(2.2f);
        Assert.True(big.BigSplash.activeSelf);
        Assert.False(small.SmallSplash.activeSelf);
        Host.RunFor(1.4f);
        Assert.False(big.BigSplash.activeSelf);

        Input.SetAxis("Horizontal", 1);
        // Holding the axis for 3 s covers more than the 45 frames that 2° a frame needs to reach
        // 90°, so the angle should be clamped there.
        Host.RunFor(3f);
        Assert.Equal(90f, forcePivot.localEulerAngles.y, 0);   // 2° a frame, held at the limit
        Assert.Equal(90f, plexusPivot.localEulerAngles.y, 0);
        Input.SetAxis("Horizontal", 0);
        // R resets the rig. The rotated forward vector matching world forward shows the rotation
        // is back to zero.
        Input.Press(KeyCode.R);
        Host.RunFor(3f);
        Near(Vector3.zero, forcePivot.rotation * Vector3.forward - Vector3.forward);

        // GoFade is expected to switch to SplashScene first and reach "_Home" within 2 s.
        demo.GoFade();
        Host.RunFor(0.5f);
        Assert.Equal("SplashScene", SceneManager.GetActiveScene().name);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "_Home", 2));
    }

    // K1: the slot machine kicks each slot upwards and they settle on a panel; the rotator spins;
    // a file's labels turn white when it is selected; the information panel expands and folds.
    [Fact]
    public void ScrollSnapExamples()
    {
        Engine.Fresh();
        var slots = new SimpleScrollSnap[3];
        SlotMachine machine = null;
        Rotator rotator = null;
        FileUI file = null;
        ExpandInformation info = null;
        Host.Load(() =>
        {
            for (int s = 0; s < slots.Length; s++)
            {
                slots[s] = new GameObject("Slot" + s).AddComponent<SimpleScrollSnap>();
                // Each slot is vertical and infinite with eight symbols. The slots are injected
                // into SlotMachine's private slots array.
                slots[s].vertical = slots[s].infiniteScrolling = true;
                for (int i = 0; i < 8; i++) new GameObject("Symbol" + i).transform.SetParent(slots[s].transform);
            }
            machine = new GameObject("SlotMachine").AddComponent<SlotMachine>();
            typeof(SlotMachine).GetField("slots", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(machine, slots);
            rotator = new GameObject("Rotator").AddComponent<Rotator>();
            // JsonUtility writes serialized fields, so rotationSpeed can be set this way without
            // reflection.
            JsonUtility.FromJsonOverwrite("{\"rotationSpeed\":45}", rotator);
            file = Host.Fill(new GameObject("File").AddComponent<FileUI>());
            info = new GameObject("Info", typeof(Animator)).AddComponent<ExpandInformation>();
        });
        machine.Spin();
        // Spin must give each slot an upward velocity in the inclusive range 2500–4999.
        Assert.All(slots, s => Assert.InRange(s.Velocity.y, 2500, 4999));
        Host.RunFor(6f);
        foreach (SimpleScrollSnap slot in slots)
        {
            Assert.Equal(Vector2.zero, slot.Velocity);
            // A slot counts as settled when its velocity is zero and its current panel's anchored
            // y is 0.
            Assert.Equal(0f, ((RectTransform)slot.transform.GetChild(slot.CurrentPanel)).anchoredPosition.y, 1);
        }
        // Rotation wraps at 360, so the expected angle is 45·t modulo 360; for example, at t = 10
        // it is 90.
        Assert.Equal(Mathf.Repeat(45 * Time.time, 360), rotator.transform.localEulerAngles.y, 1);

        Toggle toggle = Field<Toggle>(file, "toggle");
        // Turning the toggle on and off flips kindText between white and black.
        toggle.isOn = true;
        Text name = Field<Text>(file, "kindText");
        Assert.Equal(Color.white, name.color);
        toggle.isOn = false;
        Assert.Equal(Color.black, name.color);

        // Each call to Expand flips the Animator's "expanded" bool.
        info.Expand();
        Assert.True(info.GetComponent<Animator>().bools["expanded"]);
        info.Expand();
        Assert.False(info.GetComponent<Animator>().bools["expanded"]);
    }

    // K2: the digit validator lets only digits in; the phone validator formats "(xxx) xxx-xxxx",
    // restoring a missing ") " and stopping at 14 characters.
    [Fact]
    public void TmpValidatorsFilterAndFormat()
    {
        // Feeds the keys one at a time, starting with the caret at the end of start. The validator
        // may change both the text and the caret.
        string Type(TMP_InputValidator validator, string start, string keys, out int pos)
        {
            string text = start;
            pos = start.Length;
            foreach (char key in keys) validator.Validate(ref text, ref pos, key);
            return text;
        }
        // Letters and '-' are dropped, so "1a2-3" leaves "123" with the caret at 3.
        Assert.Equal("123", Type(ScriptableObject.CreateInstance<TMP_DigitValidator>(), "", "1a2-3", out int digitPos));
        Assert.Equal(3, digitPos);

        var phone = ScriptableObject.CreateInstance<TMP_PhoneNumberValidator>();
        // The 'x' is dropped and the eleventh digit is not added, so the result stops at 14
        // characters: "(555) 123-4567".
        Assert.Equal("(555) 123-4567", Type(phone, "", "555x12345678", out int phonePos));
        Assert.Equal(14, phonePos);
        // Typing after "(555" inserts the missing ") " before the new digit.
        Assert.Equal("(555) 1", Type(phone, "(555", "1", out _));
        string text = "";
        int pos = 0;
        // A rejected character makes Validate return char 0.
        Assert.Equal((char)0, phone.Validate(ref text, ref pos, '#'));
    }

    // K3: the dropdown sample reports the selection or asks for one; the recyclable list fills the
    // visible cells with their items' names, also after a scroll; the menu button raises its click
    // event and stops its overlay's tween on hover.
    [Fact]
    public void DropdownRecyclableListAndMenuButton()
    {
        Engine.Fresh();
        DropdownSample sample = null;
        TMP_Dropdown plain = null, placeholder = null;
        RecyclableScrollRect list = null;
        MenuButtonNoGlow button = null;
        Host.Load(() =>
        {
            sample = Host.Fill(new GameObject("DropdownSample").AddComponent<DropdownSample>());
            plain = Field<TMP_Dropdown>(sample, "dropdownWithoutPlaceholder");
            placeholder = Field<TMP_Dropdown>(sample, "dropdownWithPlaceholder");
            // Both dropdowns get options A, B and C. The report shows selected indices, not option
            // text, as the expected "2 - 1" shows.
            plain.options = placeholder.options = new List<TMP_Dropdown.OptionData> { new("A"), new("B"), new("C") };
            placeholder.placeholder = new GameObject("Placeholder").AddComponent<TextMeshProUGUI>();
            var test = Host.Fill(new GameObject("RecyclableScrollerTest").AddComponent<RecyclableScrollerTest>());
            // A _dataLength of 50 gives items 0 through 49.
            JsonUtility.FromJsonOverwrite("{\"_dataLength\":50}", test);
            list = Field<RecyclableScrollRect>(test, "_recyclableScrollRect");
            ((RectTransform)list.transform).sizeDelta = new Vector2(100, 300);
            var cell = new GameObject("Cell").AddComponent<CellTest>();
            cell.transform.SetParent(list.transform);
            cell.nameLabel = new GameObject("Name").AddComponent<Text>();
            cell.nameLabel.transform.SetParent(cell.transform);
            list.PrototypeCell = (RectTransform)cell.transform;
            button = Host.Fill(new GameObject("MenuButton").AddComponent<MenuButtonNoGlow>());
            button.onClickEvent = new UnityEvent();
        });
        // A value of −1 on the placeholder dropdown means nothing is chosen, so the sample asks
        // for a selection.
        placeholder.value = -1;
        sample.OnButtonClick();
        TextMeshProUGUI text = Field<TextMeshProUGUI>(sample, "text");
        Assert.Equal("Error: Please make a selection", text.text);
        plain.value = 2;
        placeholder.value = 1;
        sample.OnButtonClick();
        Assert.Equal("Selected values:\n2 - 1", text.text);

        Host.Step();
        string Shown() => string.Join(",", System.Array.ConvertAll(list.content.GetComponentsInChildren<CellTest>(), c => c.nameLabel.text));
        Assert.Equal("0,1,2", Shown());
        list.verticalNormalizedPosition = 0;
        Host.Step();
        // Scrolled to the bottom, the visible names are expected to be 47, 48 and 49. The
        // SortedSet compares them regardless of child order.
        Assert.Equal("47,48,49", string.Join(",", new SortedSet<string>(Shown().Split(','))));

        int clicks = 0;
        button.onClickEvent.AddListener(() => clicks++);
        button.OnPointerClick(new PointerEventData(null));
        Assert.Equal(1, clicks);
        Image overlay = Field<Image>(button, "onHoverOverlay");
        // A 1 s fade is started, and hovering after 0.2 s is expected to stop it. Alpha should
        // then sit between 0 and 1 and stay unchanged over the next 0.5 s.
        overlay.DOFade(0, 1);
        Host.RunFor(0.2f);
        button.OnPointerEnter(new PointerEventData(null));
        float alpha = overlay.color.a;
        Host.RunFor(0.5f);
        Assert.True(alpha > 0 && alpha < 1);
        Assert.Equal(alpha, overlay.color.a);
    }

    // K3: a card removes itself after its delay, sliding out to its side first; while the pointer
    // rests on a popup it stays, and leaving restarts the removal at once.
    [Fact]
    public void SelfDestroyingCardsWaitWhileHoveredOverAPopup()
    {
        Engine.Fresh();
        SelfDestroyAfterSomeTime player = null, opponent = null;
        Host.Load(() =>
        {
            new GameObject("EventSystem").AddComponent<EventSystem>();
            // This is a UI object tagged popup. While the opponent card is hovered with the mouse
            // at (10, 10), it is expected to stay.
            new GameObject("Popup") { tag = "popup" }.AddComponent<Image>();
            player = new GameObject("PlayerCard").AddComponent<SelfDestroyAfterSomeTime>();
            player.delay = 1;
            player.isPlayer = true;
            player.transform.localPosition = new Vector3(0, 40, 0);
            opponent = new GameObject("OpponentCard").AddComponent<SelfDestroyAfterSomeTime>();
            opponent.delay = 1;
        });
        Input.mousePosition = new Vector3(10, 10, 0);
        opponent.OnPointerEnter(new PointerEventData(null));
        Host.RunFor(1.2f);
        // The check uses Unity's overloaded equality to detect destruction. The player card is
        // expected to slide to x −225, and the opponent, which is not isPlayer, to +225.
        Assert.True(player == null);
        Assert.Equal(new Vector3(-225, 40, 0), player.transform.localPosition);
        Assert.True(opponent != null);

        // Leaving the popup restarts the removal without waiting for the delay again, so 0.1 s is
        // enough.
        opponent.OnPointerExit(new PointerEventData(null));
        Host.RunFor(0.1f);
        Assert.True(opponent == null);
        Assert.Equal(225f, opponent.transform.localPosition.x);
    }
}
