/*
 * Builds small scenes in the stub engine from fresh GameObjects, adds the game's behaviours and
 * prototype classes, then advances frames, holds keys, moves the mouse or calls menus and checks
 * positions, rotations, animator parameters, logs and drawn gizmos. Objects come from Go, frames
 * and input from GameTest's helpers, and private fields are read with Field or written with
 * LauncherScene.Set by reflection. Expected numbers are worked out from each behaviour's own
 * speeds, durations and rounding, so changing one of those in the game code shows up here as a
 * failed equality.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Com.PelneLia.MyGame;
using EpicToonFX;
using IxvaVo;
using IxvaVo.Prototype;
using MelvoLor;
using MelvoLor.Utility;
using Prototype.Anonymous_Delegate_Function;
using Prototype.Async_Await;
using Prototype.Lambda;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Components and prototypes put on objects as the host's `add` does, driven by frames and input.
public class ComponentTests : GameTest
{
    /// <summary>
    /// Instance members of any visibility, so Menu and Live can reach private context-menu targets
    /// and private fields.
    /// </summary>
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// The position is set only after the constructor has added the listed component types.
    /// </summary>
    static GameObject Go(string name, Vector3 position = default, params Type[] parts)
    {
        var g = new GameObject(name, parts);
        g.transform.position = position;
        return g;
    }

    // The inspector's context menus: a [ContextMenuItem] on a field or a [ContextMenu] method, found by the menu text.
    static object Menu(Component c, string item)
    {
        var t = c.GetType();
        // Field attributes are searched before methods; if neither matches, First throws
        // InvalidOperationException, so a misspelt menu text fails right here.
        var fn = t.GetFields(Any).SelectMany(f => f.GetCustomAttributes<ContextMenuItemAttribute>()).FirstOrDefault(a => a.name == item)?.function
            ?? t.GetMethods(Any).First(m => m.GetCustomAttribute<ContextMenu>()?.menuItem == item).Name;
        // The target is invoked with no arguments, so it must be parameterless; its return value,
        // such as the Task from AsyncAwait's menu, goes back to the caller.
        return t.GetMethod(fn, Any).Invoke(c, null);
    }

    /// <summary>
    /// Sets every listed key to the same held state; the tests release keys themselves by calling
    /// this with down false.
    /// </summary>
    static void Hold(bool down, params KeyCode[] keys) => Array.ForEach(keys, k => Input.SetKey(k, down));

    static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-3f) =>
        Assert.True((expected - actual).magnitude < tolerance, $"expected {expected}, got {actual}");

    // Coroutines of a behaviour still running in the engine.
    static int Live(MonoBehaviour owner)
    {
        // Reads the engine's private static routines list by reflection, so renaming
        // UnityEngine.Runtime, that field, or the owner and done fields of its entries breaks this
        // helper.
        var routines = (IList)typeof(GameObject).Assembly.GetType("UnityEngine.Runtime").GetField("routines", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        return routines.Cast<object>().Count(c => ReferenceEquals(Field(c, "owner"), owner) && !(bool)Field(c, "done"));
    }

    // Runs a coroutine and notes the time of each of its steps (and of its end).
    static IEnumerator Stamp(IEnumerator routine, List<float> at)
    {
        while (true)
        {
            // The stamp is taken before each MoveNext, so a routine with n yields gives n+1
            // stamps, the last being the time it finished.
            at.Add(Time.time);
            if (!routine.MoveNext()) yield break;
            // Passing the inner Current through makes the engine wait on the same yield
            // instruction the wrapped routine asked for.
            yield return routine.Current;
        }
    }

    [Fact]
    public void Flight_GoesForwardAndTurnsLiftsWithSpaceAndSinksInTheAir_AndTheGroundClearsIsFlying()
    {
        // A box 1 high centred at y -0.5 puts the floor's top face at y 0.
        Go("floor", new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(50, 1, 50);
        Transform Flyer(string name, Vector3 at) => Go(name, at, typeof(CharacterController), typeof(Animator), typeof(Flight)).transform;
        var air = Flyer("air", new Vector3(-5, 10, 0));
        var ground = Flyer("ground", new Vector3(5, 1, 0));
        // A small downward Move lets the ground flyer's controller reach the floor before the
        // first frame runs.
        ground.GetComponent<CharacterController>().Move(Vector3.down * 0.1f);

        Frames(1);
        Hold(true, KeyCode.W); Frames(30); Hold(false, KeyCode.W); Frames(30);
        // W moves the airborne flyer along +z only, keeping x at -5 within 1e-4, and by the same
        // distance as the grounded one.
        Assert.True(air.position.z > 3 && Math.Abs(air.position.x + 5) < 1e-4f);
        Assert.Equal(air.position.z, ground.position.z, 4);

        Hold(true, KeyCode.D); Frames(20); Hold(false, KeyCode.D); Frames(30);
        Assert.True(air.eulerAngles.y > 10);
        Assert.Equal(air.eulerAngles.y, ground.eulerAngles.y, 2);

        Hold(true, KeyCode.Space); Frames(3); Hold(false, KeyCode.Space); Frames(1);
        // The expected airborne height works out to 10 - 5.75 + 3 = 7.25, while the grounded
        // flyer, starting at 1, ends at 4.
        Assert.Equal(10 - 0.05f * 115 + 3, air.position.y, 3);
        Assert.Equal(4, ground.position.y, 3);
        Assert.True(air.GetComponent<Animator>().GetBool("isFlying"));
        Assert.False(ground.GetComponent<Animator>().GetBool("isFlying"));
    }

    [Fact]
    public void FlightControllerManager_WalksOnTheGroundRisesWithSpaceAndFallsBack()
    {
        Go("floor", new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(50, 1, 50);
        // Starting 0.2 above its resting height lets the first 20 frames of 0.02 s show that it
        // falls and stops at y 1.
        var g = Go("flyer", new Vector3(0, 1.2f, 0));
        var cc = g.AddComponent<CharacterController>();
        g.AddComponent<FlightControllerManager>().speed = 1;

        Frames(20, 0.02f);
        Assert.True(cc.isGrounded && Logged("grounded"));
        Assert.Equal(1, g.transform.position.y, 4);

        Hold(true, KeyCode.W); Frames(30, 0.02f);
        // Ground speed is 6 units per second times the Vertical axis, read from the controller's
        // velocity rather than from the position.
        Assert.Equal(6 * Input.GetAxis("Vertical"), cc.velocity.z, 3);
        Hold(false, KeyCode.W); Frames(30, 0.02f);
        Hold(true, KeyCode.D); Frames(10, 0.02f); Hold(false, KeyCode.D);
        // Ten 0.02 s frames of D give 10 degrees of yaw.
        Assert.Equal(10, g.transform.eulerAngles.y, 3);

        Hold(true, KeyCode.Space); Frames(10, 0.02f); Hold(false, KeyCode.Space);
        // Ten frames of Space at 0.02 s: the rise is 10 × (8 - 0.4) × 0.02 = 1.52, so y is 2.52.
        Assert.Equal(1 + 10 * (8 - 20 * 0.02f) * 0.02f, g.transform.position.y, 3);
        // Another 100 frames, 2 s of game time, are enough to land back at y 1.
        Frames(100, 0.02f);
        Assert.True(cc.isGrounded);
        Assert.Equal(1, g.transform.position.y, 4);
    }

    [Fact]
    public void DropAndEtfxRotation_Turn90DegreesASecondAboutTheirOwnOrTheWorldY()
    {
        var drop = Go("drop").AddComponent<Drop_Rotation>().transform;
        Transform Spinner(ETFXRotation.spaceEnum space)
        {
            var r = Go("fx").AddComponent<ETFXRotation>();
            // Rolling 90 degrees about z points the spinner's up along -x, so turning about its
            // own y and turning about world y give different results.
            r.transform.rotation = Quaternion.Euler(0, 0, 90);
            r.rotateVector = new Vector3(0, 90, 0);
            r.rotateSpace = space;
            return r.transform;
        }
        var local = Spinner(ETFXRotation.spaceEnum.Local);
        var world = Spinner(ETFXRotation.spaceEnum.World);

        // With the default frame step, taken as 1/60 s by the walking check further down, 60
        // frames are one second.
        Frames(60);
        Assert.Equal(90, drop.eulerAngles.y, 1);
        // About its own y, up stays at -x and only forward swings through 90 degrees.
        Near(new Vector3(-1, 0, 0), local.up);
        Assert.Equal(90, Vector3.Angle(Vector3.forward, local.forward), 1);
        // About world y, the -x up vector is carried 90 degrees round to +z.
        Near(new Vector3(0, 0, 1), world.up);
    }

    [Fact]
    public void RotatePlayer_SubtractsFromThePitchAndMapsTheAngle()
    {
        var player = Go("pitch").AddComponent<RotatePlayer>();
        player.SetRotation(10);
        // Pitch 0 minus 10 is stored as Euler 350, which GetAngle reports in signed form as -10.
        Assert.Equal(350, player.transform.eulerAngles.x, 3);
        Assert.Equal(-10, player.GetAngle(), 3);
    }

    [Fact]
    public void DashAttackTimerAndJump_CoroutinesWaitAsLongAsTheirCodeSays()
    {
        const float dt = 0.1f;
        var dash = Go("dash").AddComponent<Dash>();
        // 0.5 s at 0.1 s frames is five frames.
        LauncherScene.Set(dash, "dashDuration", 0.5f);
        Frames(1, dt);
        // Two LeftShift presses two frames apart start two dash coroutines, so they end on
        // different frames and the live count drops 2, 1, 0.
        for (int i = 0; i < 2; i++) { Input.SetKey(KeyCode.LeftShift, true); Frames(1, dt); Input.SetKey(KeyCode.LeftShift, false); Frames(1, dt); }
        Frames(1, dt);
        Assert.Equal(2, Live(dash));
        Frames(1, dt);
        Assert.Equal(1, Live(dash));
        Frames(2, dt);
        Assert.Equal(0, Live(dash));

        var timer = Go("timer").AddComponent<Ai_AttackTimer>();
        var attacks = new List<float>();
        // Wait_And_Attack is private, so it is fetched by reflection, called with 2, and wrapped
        // in Stamp to record when each step runs.
        timer.StartCoroutine(Stamp((IEnumerator)typeof(Ai_AttackTimer).GetMethod("Wait_And_Attack", Any).Invoke(timer, new object[] { 2 }), attacks));
        var jumps = new List<float>();
        // Cast gets a null first argument and the key name "space"; only its timing is checked.
        timer.StartCoroutine(Stamp(new Ability_Jump().Cast(null, "space"), jumps));
        Frames(70, dt);
        // 70 frames of 0.1 s are 7 s; the attack routine steps at 0, 2, 4 and 6 s, one step per 2
        // s wait.
        Assert.Equal(new[] { 0, 2, 4, 6.0 }, attacks.Select(t => Math.Round(t - attacks[0], 3)));
        // The jump routine steps after one frame, again after a 1 s wait, and ends one frame
        // later.
        Assert.Equal(new[] { 0, 0.1, 1.1, 1.2 }, jumps.Select(t => Math.Round(t - jumps[0], 3)));
    }

    [Fact]
    public void MeshSwap_VShowsTheEquipmentMeshAndBRestoresTheOwnOne()
    {
        var body = Go("body");
        var skin = body.AddComponent<SkinnedMeshRenderer>();
        var own = skin.sharedMesh = new Mesh();
        var armor = Go("armor").AddComponent<SkinnedMeshRenderer>();
        var plate = armor.sharedMesh = new Mesh();
        body.AddComponent<MeshSwap>().equipmentMesh = armor;

        Frames(1);
        Press(KeyCode.V);
        Assert.Same(plate, skin.sharedMesh);
        Press(KeyCode.B);
        // Assert.Same requires the very Mesh instances set above, not copies.
        Assert.Same(own, skin.sharedMesh);
    }

    [Fact]
    public void LerpingExample_MovesToThePendingTargetAlongTheCurveAndStaysThere()
    {
        var target = Go("target", new Vector3(4, 2, 0)).transform;
        var lerp = Go("lerper", new Vector3(0, 2, 0)).AddComponent<LerpingExample>();
        lerp.pendingTransform = target;
        // RunAsynUpdates and desireDuration are private, so they are set through
        // LauncherScene.Set.
        LauncherScene.Set(lerp, "RunAsynUpdates", true);
        LauncherScene.Set(lerp, "desireDuration", 1f);

        var xs = new List<float>();
        // Until polls up to 30 times, noting x each time, until the lerper sits exactly on the
        // target.
        Assert.True(Until(() => { xs.Add(lerp.transform.position.x); return lerp.transform.position == target.position; }, 30));
        var moving = xs.Where(x => x > 0 && x < 4).ToList();
        // More than ten distinct x values strictly between 0 and 4 show it moved in steps along
        // the curve instead of jumping.
        Assert.True(moving.Distinct().Count() > 10, "steps along the way: " + moving.Count);
        // x never decreases, so the path does not overshoot and come back.
        Assert.Equal(xs.OrderBy(x => x), xs);
        Assert.True(Until(() => lerp.targetedTranfrom == null));
        // Thirty more frames with short real sleeps give any leftover asynchronous work time to
        // run before checking that the object has not moved off the target.
        for (int i = 0; i < 30; i++) { Frames(1); Thread.Sleep(2); }
        Assert.Equal(target.position, lerp.transform.position);
        LauncherScene.Set(lerp, "RunAsynUpdates", false);
    }

    [Fact]
    public void DragGridNodeAndFollowMouse_FollowHoverAndScrollWithTheMouse()
    {
        // The camera sits 10 units behind the origin, looking along +z with its default rotation,
        // and the MainCamera tag lets Camera.main find it.
        var cam = Go("cam", new Vector3(0, 0, -10)).AddComponent<Camera>();
        cam.tag = "MainCamera";
        var cube = Go("cube", default, typeof(BoxCollider), typeof(Drag_Object_With_Mouse));
        var node = Go("node", new Vector3(0, 3, 0), typeof(BoxCollider), typeof(MeshRenderer), typeof(GridNode));
        var look = node.GetComponent<MeshRenderer>();
        node.GetComponent<GridNode>().onHover_Color = Color.red;
        var follower = Go("follower").AddComponent<FollowMouse>().transform;
        Frames(1);

        // Putting the mouse on the node's screen point makes it hover and turns its material red.
        Input.SetMousePosition(cam.WorldToScreenPoint(node.transform.position));
        Frames(1);
        Assert.Equal(Color.red, look.material.color);
        // FollowMouse copies the raw screen position, so the follower's position equals
        // Input.mousePosition.
        Near(Input.mousePosition, follower.position);
        Input.SetMousePosition(new Vector3(960, 540, 0));
        Frames(1);
        Assert.Equal(Color.white, look.material.color);

        // Press, move, release drags the cube; it is dropped at screen point (1160, 700) at depth
        // 10, its distance from the camera, so it stays in the z 0 plane.
        Input.SetMouseButton(0, true); Frames(1);
        Input.SetMousePosition(new Vector3(1160, 700, 0)); Frames(1);
        Input.SetMouseButton(0, false); Frames(1);
        Near(cam.ScreenToWorldPoint(new Vector3(1160, 700, 10)), cube.transform.position);
        Near(new Vector3(1160, 700, 0), follower.position);
        // A scroll of 30 turns the cube 30 degrees about y.
        Input.SetScroll(new Vector2(0, 30)); Frames(1);
        Assert.Equal(30, cube.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void MapGenerator_LaysOneScaledTilePerCellCentredUnderItsObjectOnce()
    {
        var tile = Go("tile");
        tile.transform.SetParent(Go("Prefabs").transform);
        // The template hangs under an inactive parent, so it is inactive in the hierarchy; the
        // last check shows the tiles still come out active.
        tile.transform.parent.gameObject.SetActive(false);
        var map = Go("map", new Vector3(10, 1, 5)).AddComponent<MapGenerator>();
        map.tilePrefab = tile.transform;
        // 3 by 2 cells at unit spacing give x offsets -1, 0, 1 and z offsets -0.5, 0.5 around the
        // map at (10, 1, 5).
        map.mapSize = new Vector2(3, 2);

        // Ten frames still give only six children, so the map is laid out just once.
        Frames(10);
        var tiles = Enumerable.Range(0, map.transform.childCount).Select(map.transform.GetChild).ToList();
        Assert.Equal(6, tiles.Count);
        var expected = from x in new[] { 9f, 10, 11 } from z in new[] { 4.5f, 5.5f } select new Vector3(x, 1, z);
        Assert.All(expected.Zip(tiles), p => Near(p.First, p.Second.position));
        // Each tile is scaled to 0.9 and tipped 90 degrees about x.
        Assert.All(tiles, t => { Assert.Equal(Vector3.one * 0.9f, t.localScale); Near(new Vector3(90, 0, 0), t.eulerAngles); Assert.True(t.gameObject.activeInHierarchy); });
    }

    [Fact]
    public void BuildSystems_PlaceABlockAtTheRoundedHitAndMoveThePendingObjectOntoTheGrid()
    {
        // The wall's near face is at z 2.7: centre 3.2, depth 1.
        Go("wall", new Vector3(0, 0, 3.2f)).AddComponent<BoxCollider>().size = new Vector3(10, 10, 1);
        var builder = Go("builder").AddComponent<BuildSystem>();
        builder.shootingPoint = Go("gun", new Vector3(0.3f, 1.2f, -5)).transform;
        builder.blockObject = Go("block", new Vector3(0, -20, 0));
        Frames(2);
        Input.SetMouseButton(0, true); Frames(5); Input.SetMouseButton(0, false); Frames(1);
        var placed = EngineHost.Objects.Where(o => o.name == "block(Clone)").ToList();
        // The gun's x 0.3 and y 1.2 and the wall face at z 2.7 round to the placed (0, 1, 3); five
        // held frames still give a single clone.
        Assert.Equal(new Vector3(0, 1, 3), Assert.Single(placed).transform.position);

        // The floor's top is at y 0 again; the camera 5 above it, pitched 90 degrees about x,
        // looks straight down.
        Go("floor", new Vector3(0, -0.5f, 10)).AddComponent<BoxCollider>().size = new Vector3(20, 1, 10);
        var cam = Go("cam", new Vector3(0, 5, 10)).AddComponent<Camera>();
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        var example = Go("example").AddComponent<BuildSystemExample>();
        example.cam = cam;
        example.pendingObject = Go("pending");
        // A LayerMask of -1 has every bit set, so the raycast can hit any layer.
        LauncherScene.Set(example, "layerMask", (LayerMask)(-1));
        Input.SetMousePosition(cam.WorldToScreenPoint(new Vector3(1.3f, 0, 12.2f)));
        Frames(1);
        // With the grid off, the pending object sits exactly on the hit point.
        Near(new Vector3(1.3f, 0, 12.2f), example.pendingObject.transform.position);
        LauncherScene.Set(example, "isGridEnabled", true);
        Frames(1);
        // With the grid on, x 1.3 becomes 1.5, z 12.2 becomes 12 and y is lifted to 0.5; x -1.3
        // becomes -1.5 below.
        Near(new Vector3(1.5f, 0.5f, 12f), example.pendingObject.transform.position);
        Input.SetMousePosition(cam.WorldToScreenPoint(new Vector3(-1.3f, 0, 12.2f)));
        Frames(1);
        Near(new Vector3(-1.5f, 0.5f, 12f), example.pendingObject.transform.position);
    }

    [Fact]
    public void SpawnPool_CopiesOnceAndReusesInTurn()
    {
        var pool = Go("pool").AddComponent<SpawnPoolManager>();
        var prefab = Go("spark");
        var pools = new Dictionary<int, Queue<GameObject>>();
        pool.CreatePool(prefab, 3, pools);
        // A second CreatePool with the same prefab adds nothing, so the child count stays 3.
        pool.CreatePool(prefab, 3, pools);
        // Pools are keyed by the prefab's instance ID, and the queue's order is the order of
        // reuse.
        var copies = pools[prefab.GetInstanceID()].ToArray();
        Assert.Equal(3, pool.transform.childCount);
        Assert.All(copies, c => { Assert.False(c.activeSelf); Assert.Same(pool.transform, c.transform.parent); });
        for (int i = 1; i <= 4; i++)
        {
            pool.ReuseObject(prefab, new Vector3(i, 0, 0), Quaternion.Euler(0, 90, 0), pools);
            // Reuse takes the copies in turn; the fourth call, (4 - 1) % 3 = 0, takes the first
            // copy again.
            Assert.Equal(new Vector3(i, 0, 0), copies[(i - 1) % 3].transform.position);
            Assert.True(copies[(i - 1) % 3].activeSelf);
        }
    }

    [Fact]
    public void EtfxLightFadeAndPitchRandomizer_DimOverLifeThenDropTheLightAndScaleThePitch()
    {
        var lamp = Go("lamp", default, typeof(Light), typeof(ETFXLightFade));
        var light = lamp.GetComponent<Light>();
        light.intensity = 2;
        // An object with no Light, for the missing-light log checked below.
        Go("dark").AddComponent<ETFXLightFade>();
        var sounds = Enumerable.Range(0, 20).Select(i => Go("sound" + i, default, typeof(AudioSource), typeof(ETFXPitchRandomizer)).GetComponent<AudioSource>()).ToList();
        sounds.ForEach(a => a.pitch = 2);

        Frames(6);
        // After six frames the intensity has halved, from 2 to 1.
        Assert.Equal(1, light.intensity, 3);
        Assert.True(Logged("No light object found on dark"));
        // Pitch 2 scaled by a random factor must stay within 1.8 to 2.2, and twenty sources should
        // not all draw the same factor.
        Assert.All(sounds, a => Assert.InRange(a.pitch, 1.8f, 2.2f));
        Assert.True(sounds.Select(a => a.pitch).Distinct().Count() > 1);
        Frames(7);
        // By frame 13 the Light component is gone, yet the GameObject itself still exists.
        Assert.Null(lamp.GetComponent<Light>());
        Assert.True(lamp != null);
    }

    [Fact]
    public void AgroGizmos_DrawTheViewLinesAtHalfTheFovAsLongAsTheSphereRadiusAndTheCyanSphere()
    {
        var agro = Go("agro", new Vector3(1, 0, 2));
        agro.transform.eulerAngles = new Vector3(0, 30, 0);
        agro.AddComponent<SphereCollider>().radius = 4;
        var gizmos = agro.AddComponent<AgroGizmos>();
        // A 90 degree FOV gives 45 degrees either side of the 30 degree yaw, so the lines point at
        // yaw 75 and -15.
        LauncherScene.Set(gizmos, "FOVrange", 90f);
        Frames(1);

        typeof(AgroGizmos).GetMethod("OnDrawGizmos", Any).Invoke(gizmos, null);
        var red = Color.red;
        // Each line is 4 long, the collider radius: 4 × (sin 75, 0, cos 75) + (1, 0, 2) = (4.86,
        // 0, 3.04), and 4 × (sin -15, 0, cos -15) + (1, 0, 2) = (-0.04, 0, 5.86); the wire sphere
        // has radius 0.5.
        Assert.Equal(new[]
        {
            $"Line (1.00, 0.00, 2.00) (4.86, 0.00, 3.04) {red}",
            $"Line (1.00, 0.00, 2.00) (-0.04, 0.00, 5.86) {red}",
            $"WireSphere (1.00, 0.00, 2.00) {0.5f} {Color.cyan}"
        }, Gizmos.Drawn);
    }

    [Fact]
    public void AiAgroManager_KeepsTheRegisteredOneWhenReEnabled_AndADuplicateDestroysItself()
    {
        Go("agroManager").AddComponent<AiAgroManager>();
        Kept(() => AiAgroManager.ManagerScript);
    }

    [Fact]
    public void CharacterMesh_ScalesTheAnimatorsLeftFootBone()
    {
        var user = Go("user").AddComponent<GlobalUser>();
        var model = Go("model");
        model.transform.SetParent(user.transform);
        user.animator = model.AddComponent<Animator>();
        var mesh = model.AddComponent<CharacterMesh>();
        Transform Bone(string name, Transform parent) { var b = Go(name).transform; b.SetParent(parent); return b; }
        var hips = Bone("Hips", model.transform);
        // The left foot sits three levels below Hips; the right foot, directly under Hips, must
        // keep its unit scale.
        var leftFoot = Bone("LeftFoot", Bone("LeftLowerLeg", Bone("LeftUpperLeg", hips)));
        var rightFoot = Bone("RightFoot", hips);
        Frames(1);

        mesh.Find_Avatar_Anatomy_Property_Transform(user);
        Assert.Equal(new Vector3(5, 4, 4), leftFoot.localScale);
        Assert.Equal(Vector3.one, rightFoot.localScale);
    }

    [Fact]
    public void HeavyMovementAnimations_TurnsToTheCameraSetsItsParametersAndWalks()
    {
        var cam = Go("cameraT");
        // The camera faces yaw 90, the direction the hero is expected to turn to.
        cam.transform.eulerAngles = new Vector3(0, 90, 0);
        var hero = Go("hero").transform;
        var animator = hero.gameObject.AddComponent<Animator>();
        // cameraT is private, so it is set by reflection.
        LauncherScene.Set(hero.gameObject.AddComponent<HeavyMovementAnimations>(), "cameraT", cam.transform);
        Frames(1);
        Assert.True(animator.GetBool("isInCombat"));

        Hold(true, KeyCode.W); Frames(120);
        Assert.Equal(90, hero.eulerAngles.y, 1);
        Assert.Equal(1, animator.GetFloat("Vertical"));
        var at = hero.position; Frames(1);
        // Walking covers 1.5 units per second, one 1/60 s frame of it along forward; with
        // LeftShift held it is 4 units per second.
        Near(hero.forward * 1.5f / 60, hero.position - at, 1e-4f);
        Hold(true, KeyCode.LeftShift);
        at = hero.position; Frames(1);
        Near(hero.forward * 4f / 60, hero.position - at, 1e-4f);
        Hold(false, KeyCode.W, KeyCode.LeftShift); Frames(1);
        Assert.Equal(0, animator.GetFloat("Vertical"));

        // S, W and D from the same frame: backing up wins, leaning 18 degrees off the camera, and D is ignored.
        Hold(true, KeyCode.S, KeyCode.W, KeyCode.D); Frames(120);
        Assert.Equal(72, hero.eulerAngles.y, 1);
        Assert.Equal(0, animator.GetFloat("Horizontal"));
        Hold(false, KeyCode.S, KeyCode.W, KeyCode.D); Frames(1);

        Hold(true, KeyCode.A); Frames(120);
        // A alone leans the other way, 90 + 18 = 108 degrees.
        Assert.Equal(108, hero.eulerAngles.y, 1);
        Assert.Equal(-1, animator.GetFloat("Horizontal"));
        Hold(false, KeyCode.A); Frames(1);
        Assert.Equal(0, animator.GetFloat("Horizontal"));

        // Mouse button 1 raises the shield only while it is held.
        Input.SetMouseButton(1, true); Frames(1);
        Assert.True(animator.GetBool("isShieldUp"));
        Input.SetMouseButton(1, false); Frames(1);
        Assert.False(animator.GetBool("isShieldUp"));
    }

    [Fact]
    public void ContainersZipPathsAndKeptObject_AreMadeOnTheirObjectsAndSurviveASceneLoad()
    {
        var spawner = Go("spawner").AddComponent<Network_Container_Spawner>();
        // The spawner has already built its NetworkContainers child when it is added, before any
        // frame runs.
        var containers = spawner.transform.Find("NetworkContainers");
        Assert.Same(spawner.NetworkContainers, containers.gameObject);
        Assert.Equal(new[] { "Network_Global_Users_Container", "DeviceUserContainer" }, Enumerable.Range(0, containers.childCount).Select(i => containers.GetChild(i).name));
        Assert.Same(spawner, Network_Container_Spawner._Script);
        // A second spawner finds _Script already taken and is left disabled.
        Assert.False(Go("spawner2").AddComponent<Network_Container_Spawner>().enabled);

        var zip = Go("zip").AddComponent<testZip>();
        Frames(1);
        var cwd = Directory.GetCurrentDirectory();
        // Both paths are built from the current directory, so the expected values depend on where
        // the tests run.
        Assert.Equal(Path.Combine(cwd, "Asset"), Field(zip, "Foldername"));
        Assert.Equal(Path.Combine(cwd, "Assets.zip"), Field(zip, "outPutFolder"));

        EngineHost.RegisterScene("next", () => Go("fresh"));
        var keeper = Go("keeper");
        // Only the first DontDestoryOnLoad object is kept; the second is destroyed, with a log.
        keeper.AddComponent<DontDestoryOnLoad>();
        var second = Go("second");
        second.AddComponent<DontDestoryOnLoad>();
        Frames(1);
        Assert.True(second == null && Logged("Dont own this PlayFabAuthenticator Script"));
        SceneManager.LoadScene("next");
        Frames(1);
        Assert.True(keeper != null && Obj("fresh") != null && zip == null);
    }

    [Fact]
    public void Prototypes_DelegateLambdaExtensionAndInspectorMenusPrintWhatTheirCodeSays()
    {
        Go("anonymous").AddComponent<AnonymousDelegate>();
        Go("lambda").AddComponent<Lambda>();
        Frames(1);
        // Logs must hold exactly these two lines, in this order, so any extra log from either
        // prototype fails the test.
        Assert.Equal(new[] { "True", "LogResultsFalse" }, Logs);
        // RemoveQuotes drops the double quotes and keeps everything else, including the space
        // after the colon.
        Assert.Equal("name: Ixva", "\"name\": \"Ixva\"".RemoveQuotes());

        var attributes = Go("attributes").AddComponent<OrganizingAttributes>();
        // Twenty menu calls, each followed by reading the private randomNumber, must stay within 0
        // to 5 and give more than one distinct value.
        var numbers = Enumerable.Range(0, 20).Select(_ => { Menu(attributes, "Get a random number"); return (float)Field(attributes, "randomNumber"); }).ToList();
        Assert.All(numbers, n => Assert.InRange(n, 0f, 5f));
        Assert.True(numbers.Distinct().Count() > 1);
        Menu(attributes, "Execute_Function_From_Editor");
        Assert.True(Logged("Function Executed from inspector"));
    }

    [Fact]
    public void AsyncAwait_CountsUpObjectOneThenObjectTwoAndLogsBothCountsOnce()
    {
        var async = Go("async").AddComponent<AsyncAwait>();
        Frames(1);
        // The menu returns the running Task, which the loop below lets finish by pumping frames.
        var run = (Task)Menu(async, "Execute Async Update For An Object");
        // Up to 1000 frames of 0.05 s, 50 s of game time, with 5 ms real sleeps so the awaited
        // work can progress.
        for (int i = 0; i < 1000 && !run.IsCompleted; i++) { EngineHost.Frame(0.05f); Thread.Sleep(5); }
        Assert.True(run.IsCompleted);
        int one = (int)Field(async.Async_ObjectOne, "intervalCountUpTime"), two = (int)Field(async.Async_ObjectTwo, "intervalCountUpTime");
        Assert.True(one > 0 && two > 0);
        Assert.Equal(new[] { one.ToString(), two.ToString() }, Logs);
        // Object two finishes at least 5 s after object one, allowing 1e-3 for float error, so the
        // two count up one after the other.
        Assert.True(async.Async_ObjectTwo.WhileLoop_EndTime >= async.Async_ObjectOne.WhileLoop_EndTime + 5 - 1e-3f);

        // A second run returns an already completed Task, and ten more frames add no log lines.
        Assert.True(((Task)Menu(async, "Execute Async Update For An Object")).IsCompleted);
        Frames(10);
        Assert.Equal(2, Logs.Count);
    }

    [Fact]
    public void PrototypeTypes_MessengerSendsADatagramEventsNeedAWorldAndThePivotBlendsByTime()
    {
        // Port 0 lets the OS pick a free loopback port; the 5 s receive timeout makes Receive
        // throw rather than hang if no datagram arrives.
        using var socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        socket.Client.ReceiveTimeout = 5000;
        var hermes = new Dratelin_Net_HermesMessenger();
        hermes.Prepare_Messaging_Channel("127.0.0.1", ((IPEndPoint)socket.Client.LocalEndPoint).Port);
        hermes.Send("{\"event_name\":\"ping\"}");
        IPEndPoint from = null;
        // The payload arrives unchanged as ASCII bytes.
        Assert.Equal("{\"event_name\":\"ping\"}", Encoding.ASCII.GetString(socket.Receive(ref from)));

        var events = new GameWorldEventSystem();
        var heard = new List<ZoneSectionTriggerEvent>();
        events.ZonesEventAnnouncements += heard.Add;
        var zone = new ZoneSectionTriggerEvent { event_name = "Zone_Entered", zoneNumber = 1 };
        events.Announce_Local_GameWorld_ZonesEvent(zone);
        Assert.Empty(heard);
        Assert.True(Logged("GamwWorld Reference Not Found"));
        var world = Go("GameWorld");
        // Even an inactive GameWorld is enough for the announcement below to reach its listener.
        world.SetActive(false);
        events.Ref_GameWorld(world.AddComponent<GameWorld>());
        events.Announce_Local_GameWorld_ZonesEvent(zone);
        Assert.Same(zone, Assert.Single(heard));

        var pivot = new Camera_Pivot_Lerp_Position();
        Frames(60);
        // 60 frames, one second at 1/60 s, are half of the 2 s blend, so the point is halfway from
        // x 0 to x 10.
        Near(new Vector3(5, 1, 0), pivot._Update_Lerper(new Vector3(0, 1, 0), new Vector3(10, 1, 0), 2));
        Frames(90);
        // After 90 more frames, 2.5 s in, the blend stays clamped at the end point.
        Near(new Vector3(10, 1, 0), pivot._Update_Lerper(new Vector3(0, 1, 0), new Vector3(10, 1, 0), 2));
    }
}
