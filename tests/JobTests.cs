// One test a job of the scripts in src/, through the example's battle scene, then the rules they rest on.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for every test, so the constructor runs before each one. The static
/// values it resets would otherwise carry over from the previous test, and the assembly attribute
/// above keeps tests from running at the same time over this shared state.
/// </summary>
public class JobTests
{
    BattleScene scene;

    public JobTests()
    {
        // Every static the tests read or set is put back to a known value before the scene is
        // built. Drag tests rely on sensitivity 1 unless they raise it.
        G_V_C.caozuoLingmingdu = 1;
        G_V_C.characterId = G_V_C.equiment1Lv = G_V_C.boomV = 0;
        G_V_C.isBoom = G_V_C.isMoveUp = G_V_C.isShoot = false;
        JoyStick.gvc_h = JoyStick.gvc_v = 0;
        // 640 × 1136 is the default screen. The joystick test reloads at exactly twice that size
        // to check scaling.
        Load(640, 1136);
    }

    /// <summary>
    /// Replaces the host's objects and screen, then builds a fresh scene. The G_V_C statics are
    /// left as they are, so a test that reloads must set them again itself.
    /// </summary>
    void Load(int width, int height)
    {
        Host.Reset(width, height);
        scene = BattleScene.Build();
    }

    Vector3 Plane => scene.plane.transform.position;

    /// <summary>
    /// Single throws when no object, or more than one, has the name, so this also asserts the
    /// object is unique.
    /// </summary>
    static GameObject Live(string name) => Host.objects.Single(o => o.name == name);

    // Ends with the pointer held, in the frame of the bomb.
    static void DoubleTap()
    {
        Host.Press(10, 10);
        Host.Release();
        Host.Press(10, 10);
    }

    // One more bomb, dropped by the character once bombs are allowed and the cooldown is over.
    static Transform Drop(int characterId, string bomb)
    {
        G_V_C.characterId = characterId;
        // The bomb count is raised first, so a test's expected count is its own setting: starting
        // at 1, Drop makes it 2 and the tap spends one, leaving 1.
        G_V_C.boomV++;
        Host.Run(2);
        DoubleTap();
        return Live(bomb).transform;
    }

    [Fact]
    public void FlyIn_RisesAndSinks_ThenThePlaneIsHeldInTheBoundary()
    {
        Host.Step();
        // A single frame leaves the plane low, below -4.48; the fly-in then brings it to rest at
        // -3.8 after 1.2 s.
        Assert.True(Plane.y < -4.48f);
        Host.Run(1.2f);
        Assert.Equal(-3.8, Plane.y, 1);
        // Out-of-range x and y are clamped to 2.8 and 4.28, and z is forced to 0.
        scene.plane.transform.position = new Vector3(5, 9, 3);
        Host.Step();
        Assert.Equal(new Vector3(2.8f, 4.28f, 0), Plane);
    }

    [Fact]
    public void Drag_MovesThePlaneByTheScaledFingerOffset_AtMost12PerSecond_CameraEasesToAFifth()
    {
        G_V_C.caozuoLingmingdu = 2;
        Host.Run(1.2f);
        Host.Press(320, 188);
        Assert.True(G_V_C.isShoot);
        Host.Move(370, 188);
        // One frame after the move, the plane has covered 0.24, which is 12 per second over the
        // 0.02 s frame the other tests' arithmetic uses.
        Assert.Equal(0.24, Plane.x, 4);
        Host.Run(3);
        // The finger's half unit is read through the moving camera: target 2 (0.5 + camera), camera a fifth of it.
        Assert.Equal(5 / 3.0, Plane.x, 2);
        Assert.Equal(1 / 3.0, scene.camera.transform.position.x, 2);
        Host.Release();
        Assert.False(G_V_C.isShoot);
    }

    [Fact]
    public void Joystick_ScaledByTheScreen_KnobClampedToMaxDis_SteersThePlane_ThenEasesHome()
    {
        Load(1280, 2272);
        G_V_C.caozuoLingmingdu = 3;
        var stick = scene.joystick.GetComponent<JoyStick>();
        var knob = (RectTransform)stick.secondChild.transform;
        Host.Run(1.2f);
        // The stick's size follows the screen: 400 here, at twice the default width.
        Assert.Equal(new Vector2(400, 400), ((RectTransform)scene.joystick.transform).sizeDelta);
        Host.Press(600, 800);
        Assert.True(G_V_C.isShoot && stick.firstChild.activeSelf && stick.secondChild.activeSelf);
        Assert.Equal(new Vector3(600, 800, 0), scene.joystick.transform.position);
        Host.Move(1000, 800);
        // A 400 px drag leaves the knob at 160, the clamp at this size, and full right gives gvc_h
        // = 1.
        Assert.Equal(new Vector2(160, 0), knob.anchoredPosition);
        Assert.Equal((1f, 0f), (JoyStick.gvc_h, JoyStick.gvc_v));
        Host.Run(0.1f);
        // At full right, 0.1 s moves the plane by 1, and the camera follows at a fifth of that,
        // 0.2.
        Assert.Equal(1, Plane.x, 4);
        Assert.Equal(0.2, scene.camera.transform.position.x, 4);
        Host.Release();
        Assert.False(stick.firstChild.activeSelf || stick.secondChild.activeSelf);
        // After release gvc_h eases down rather than dropping straight to 0; 0.2 s later it is
        // fully zero.
        Assert.InRange(JoyStick.gvc_h, 0.1f, 0.9f);
        Host.Run(0.2f);
        Assert.Equal(Vector2.zero, knob.anchoredPosition);
        Assert.Equal(0, JoyStick.gvc_h);
    }

    [Fact]
    public void Joystick_OutputsZeroInsideDoDis_AndTheOffsetOverMaxDisOutside()
    {
        G_V_C.caozuoLingmingdu = 3;
        Host.Press(300, 400);
        // A 9 px offset falls inside the dead zone, so the output stays 0.
        Host.Move(300, 391);
        Assert.Equal(0, JoyStick.gvc_v);
        Host.Move(300, 360);
        // 40 px down gives -0.5, so the full range at the default screen is 80 px, half the 160
        // seen at double size.
        Assert.Equal(-0.5, JoyStick.gvc_v, 4);
        Host.Release();
        Host.Press(300, 400);
        Host.Move(300, 360);
        // While the stick is held, the value does not ease: it is still -0.5 after 0.2 s.
        Host.Run(0.2f);
        Assert.Equal(-0.5, JoyStick.gvc_v, 4);
    }

    [Fact]
    public void DoubleTap_WithABomb_SpendsIt_AndMakesTheCharacterInvulnerable()
    {
        G_V_C.boomV = 1;
        Assert.Equal(new Vector3(0, -5, 0), Drop(0, "boom0").position);
        Assert.Equal(1, G_V_C.boomV);
        Assert.True(scene.plane.GetComponent<CharacterStateProperty>().isWudi);
    }

    [Fact]
    public void DoubleTap_CountsFrom1Point5s_OnlyUnder0Point2sApart_AndNotDuringThe2sCooldown()
    {
        G_V_C.boomV = 5;
        // At 1.4 s taps are not yet counted, and the presses at 1.7 s and 1.9 s are exactly 0.2 s
        // apart, not under it, so the count stays 5.
        Host.Run(1.4f);
        DoubleTap();
        Host.Run(0.3f);
        Host.Press(10, 10);
        Host.Run(0.2f);
        Host.Press(10, 10);
        Assert.Equal(5, G_V_C.boomV);
        Host.Run(0.3f);
        DoubleTap();
        Assert.Equal(4, G_V_C.boomV);
        // 1.9 s after the last bomb is still inside the 2 s cooldown. 0.3 s later, at 2.2 s, the
        // next tap spends one.
        Host.Run(1.9f);
        DoubleTap();
        Assert.Equal(4, G_V_C.boomV);
        Host.Run(0.3f);
        DoubleTap();
        Assert.Equal(3, G_V_C.boomV);
    }

    [Fact]
    public void DoubleTap_WithoutBombs_ShowsTheNoticeForAMoment_AndPlaysTheNoBombSound()
    {
        var output = new StringWriter();
        // Console output is captured to check the notice text and the logged sound.
        System.Console.SetOut(output);
        Host.Run(1.6f);
        DoubleTap();
        Assert.Contains("no BOOM!", output.ToString());
        // The sound is placed at (0, -3.8, 0), the plane's rest point after the fly-in.
        Assert.Contains("[sound] noBoom at (0.00, -3.80, 0.00)", output.ToString());
        Assert.True(scene.notice.activeSelf);
        Assert.False(scene.plane.GetComponent<CharacterStateProperty>().isWudi);
        Host.Run(1.1f);
        Assert.False(scene.notice.activeSelf);
        Assert.DoesNotContain(Host.objects, o => o.name.StartsWith("boom"));
    }

    [Theory]
    [InlineData(14, "boom0", false)]
    [InlineData(15, "boom1", false)]
    [InlineData(16, "boom2", true)]
    [InlineData(17, "boom3", true)]
    [InlineData(18, "boom5", true)]
    [InlineData(19, "boom6", true)]
    [InlineData(20, "boom4", true)]
    public void Boom_DropsTheCharactersBomb_AtTheCharacterFrom16On(int characterId, string bomb, bool atCharacter)
    {
        G_V_C.characterId = characterId;
        G_V_C.boomV = 1;
        Host.Run(1.6f);
        scene.plane.transform.position = new Vector3(1, -2, 0);
        DoubleTap();
        var dropped = Assert.Single(Host.objects, o => o.name.StartsWith("boom"));
        Assert.Equal(bomb, dropped.name);
        // Characters 14 and 15 drop their bomb at (0, -5, 0). From 16 on, the bomb appears at the
        // plane, placed here at (1, -2, 0). Only 16 also adds "baohu".
        Assert.Equal(atCharacter ? Plane : new Vector3(0, -5, 0), dropped.transform.position);
        Assert.Equal(characterId == 16, Host.objects.Any(o => o.name == "baohu"));
    }

    [Fact]
    public void SkillSpeed_Is1Point2WithMoveUp_Else1_AndSkillSpeedAddSets1Point2()
    {
        G_V_C.isMoveUp = true;
        Host.Step();
        Assert.Equal(1.2f, G_V_C.skillSpeed);
        // Reloading does not reset isMoveUp, so it is set to false by hand before the next frame
        // recomputes skillSpeed.
        Load(640, 1136);
        G_V_C.isMoveUp = false;
        Host.Step();
        Assert.Equal(1f, G_V_C.skillSpeed);
        scene.plane.GetComponent<PlayerController>().SetSkillSpeedAdd();
        Assert.Equal(1.2f, G_V_C.skillSpeed);
    }

    [Fact]
    public void Light_ShowsTheCharactersSprite_AndBlinksEvery1OverFcp_WhileDonghua()
    {
        G_V_C.characterId = 2;
        var renderer = scene.light.GetComponent<SpriteRenderer>();
        Host.Step();
        Assert.Same(scene.light.spriteLights[2], renderer.sprite);
        Assert.Equal(new Color(0.9f, 1, 0.4f, 1), renderer.color);
        Host.Run(0.1f);
        // After 0.1 s the tint has changed to translucent white. Once donghua is false, it stays
        // at that colour.
        Assert.Equal(new Color(1, 1, 1, 0.3f), renderer.color);
        scene.light.donghua = false;
        Host.Run(0.1f);
        Assert.Equal(new Color(1, 1, 1, 0.3f), renderer.color);
    }

    [Fact]
    public void CameraBoundary_FollowsThePlanesX_WithinItsLimits()
    {
        Host.Run(1.2f);
        scene.plane.transform.position = new Vector3(-0.5f, -3, 0);
        Host.Step();
        Assert.Equal(-0.5f, scene.follower.transform.position.x);
        scene.plane.transform.position = new Vector3(2, -3, 0);
        Host.Step();
        // With the plane at 2, the follower stops at its limit of 1.2.
        Assert.Equal(1.2f, scene.follower.transform.position.x);
    }

    [Fact]
    public void Projectile_FliesUp_At5PercentInsideAnEnemy_AndIsRemovedAfterTimeLimit()
    {
        var bomb = Drop(0, "boom0");
        Host.Run(0.5f);
        // The bomb rises from -5 to -2 in 0.5 s, which is 6 per second.
        Assert.Equal(-2, bomb.position.y, 4);
        Host.Run(1);
        float y = bomb.position.y;
        Host.Step();
        // Inside the enemy it moves 5% of 6 × 0.02 = 0.12, which is 0.006 per frame.
        Assert.Equal(0.006, bomb.position.y - y, 4);
        Host.Run(2.5f);
        // Unity's bool conversion is false for a destroyed object, so this checks the bomb was
        // removed.
        Assert.False(bomb.gameObject);
    }

    [Fact]
    public void Projectile_LevelAddsToSpeed_AccelerationStopsAtSpeedMax_ArcsTurnByRotationV()
    {
        G_V_C.equiment1Lv = 2;
        var fast = Drop(19, "boom6");
        float y = fast.position.y;
        Host.Step();
        // The first frame covers (2 + 3 + 0.2) × 0.02 = 0.104: level 2, added to 3, plus 0.2.
        Assert.Equal((2 + 3 + 0.2) * 0.02, fast.position.y - y, 4);
        Host.Run(0.9f);
        Assert.Equal(12, fast.GetComponent<MoveUp>().speed);

        var arc = Drop(15, "boom1");
        Host.Run(0.5f);
        // A z rotation of θ has quaternion z = sin(θ/2), so this checks a 15° turn after 0.5 s.
        Assert.Equal(System.Math.Sin(15 * System.Math.PI / 360), arc.rotation.z, 3);
        Assert.True(arc.position.x < 0);

        var randomArc = Drop(20, "boom4").GetComponent<MoveUp>();
        Host.Step();
        Assert.InRange(randomArc.rotationV, -60, -30);
    }

    [Fact]
    public void DriftingProjectile_DriftsLeftLosing10PercentAFrame_ShowsRotateObj_AndIsRemovedAfterTimeLimit()
    {
        var bomb = Drop(16, "boom2").gameObject;
        var start = bomb.transform.position;
        Host.Step();
        // The first frame moves 18 × 0.02 = 0.36 left and 10 × 0.02 = 0.2 up.
        Assert.Equal(start.x - 18 * 0.02, bomb.transform.position.x, 4);
        Assert.Equal(start.y + 10 * 0.02, bomb.transform.position.y, 4);
        var mover = bomb.GetComponent<MoveAndTrack>();
        Assert.Same(bomb.transform.GetChild(0).gameObject, mover.rotateObj);
        Assert.True(mover.rotateObj.activeSelf);
        Host.Run(2);
        Assert.False(bomb);
    }

    [Fact]
    public void DriftingProjectile_WithIsFangDriftsRight_AndLevelSetsTheSpeed()
    {
        G_V_C.equiment1Lv = 2;
        var bomb = Drop(18, "boom5");
        var start = bomb.position;
        Host.Step();
        // With the level set to 2, boom5 moves the same 0.36 but to the right, and rises 4.5 ×
        // 0.02 = 0.09.
        Assert.Equal(start.x + 18 * 0.02, bomb.position.x, 4);
        Assert.Equal(start.y + 4.5 * 0.02, bomb.position.y, 4);
    }

    [Fact]
    public void Shield_StaysLeftOfTheCharacter_AndGoesWithIt()
    {
        Drop(16, "boom2");
        Host.Release();
        scene.plane.transform.position = new Vector3(1, -2, 0);
        Host.Step();
        var shield = Live("baohu");
        // With the character at x = 1, the shield sits 0.12 to its left at the same height.
        Assert.Equal(0.88, shield.transform.position.x, 4);
        Assert.Equal(-2, shield.transform.position.y);
        Object.Destroy(scene.plane);
        Host.Run(0.1f);
        Assert.False(shield);
    }

    [Fact]
    public void Rammer_IsRemoved0Point5sAfterTouchingAnEnemy_ElseAfterKeeptime()
    {
        var rammer = Drop(17, "boom3").gameObject;
        // With the enemy present, the rammer is still alive at 1 s and gone by 1.2 s.
        Host.Run(1);
        Assert.True(rammer);
        Host.Run(0.2f);
        Assert.False(rammer);

        // Without the enemy, it lasts past 2.9 s and is gone by 3.1 s.
        Object.Destroy(Live("enemy"));
        rammer = Drop(17, "boom3").gameObject;
        Host.Run(2.9f);
        Assert.True(rammer);
        Host.Run(0.2f);
        Assert.False(rammer);
    }
}
