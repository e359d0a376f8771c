// The host's part: builds in code the battle scene that the scene file holds, with blank sprites and clips.
using UnityEngine;

public class BattleScene
{
    public GameObject camera, plane, notice, joystick, follower;
    public Lighter light;

    /// <summary>
    /// Each GameObject joins Host.objects when it is constructed, so the whole scene exists before
    /// the first Step, which then runs Awake and Start on all of it. The templates leave the scene
    /// only at the end, once their fields are set.
    /// </summary>
    public static BattleScene Build()
    {
        var scene = new BattleScene();
        scene.camera = new GameObject("Main Camera") { tag = "MainCamera" };
        // With the screen height of 1136 that Program.cs passes to Host.Reset, 2 * 5.68 / 1136 =
        // 0.01, so Camera.ScreenToWorldPoint maps one pixel to 0.01 world units.
        scene.camera.AddComponent<Camera>().orthographicSize = 5.68f;
        scene.camera.transform.position = new Vector3(0, 0, -10);

        scene.notice = new GameObject("noBoomNotice");
        scene.notice.SetActive(false);
        var gameController = new GameObject("GameController") { tag = "GameController" }.AddComponent<GameController>();
        gameController.soundNoBoom = new AudioClip { name = "noBoom" };
        gameController.noBoomNotice = scene.notice;

        var enemy = new GameObject("enemy") { tag = "Enemys" };
        // Its 0.5 collider and the plane's 0.4 touch when their centres are under 0.9 apart. The
        // plane starts at the origin, 2 units below, clear of it.
        enemy.transform.position = new Vector3(0, 2, 0);
        enemy.AddComponent<Collider2D>();

        scene.plane = new GameObject("plane") { tag = "Player" };
        var player = scene.plane.AddComponent<PlayerController>();
        player.boundary = new Boundary();
        player.boom = Bombs();
        player.baohu = Prefab<MoveWithCharactor>("baohu").gameObject;
        // Its Awake, run in the first Step, registers the plane as G_V_C.gameObjCharacter.
        scene.plane.AddComponent<CharacterStateProperty>();
        scene.plane.AddComponent<Collider2D>().radius = 0.4f;

        var lightObj = new GameObject("light");
        // The light is parented while both objects sit at the origin, so it keeps a local position
        // of zero and moves with the plane.
        lightObj.transform.parent = scene.plane.transform;
        lightObj.AddComponent<SpriteRenderer>();
        scene.light = lightObj.AddComponent<Lighter>();
        scene.light.spriteLights = new Sprite[21];
        for (int i = 0; i < 21; i++) scene.light.spriteLights[i] = new Sprite();
        scene.light.iR = scene.light.iG = scene.light.iB = scene.light.iA = 1;
        scene.light.eR = scene.light.eG = scene.light.eB = 1;
        scene.light.eA = 0.3f;

        // Host.Drag picks a pressed object only if its transform is a RectTransform, and it tests
        // the pointer against sizeDelta around that position.
        scene.joystick = new GameObject("joystick", typeof(RectTransform));
        var stick = scene.joystick.AddComponent<JoyStick>();
        stick.biLi = JoyStick.Bili.hBi;
        stick.width = stick.height = 200;
        stick.maxDis = 80;
        stick.DoDis = 10;
        stick.secondChild = new GameObject("knob", typeof(RectTransform));
        stick.firstChild = new GameObject("stickBase", typeof(RectTransform));
        // Both children are attached before the joystick moves to (100, 100, 0), so they keep a
        // local position of zero and follow it there. The knob, attached first, is GetChild(0).
        stick.secondChild.transform.parent = scene.joystick.transform;
        stick.firstChild.transform.parent = scene.joystick.transform;
        scene.joystick.transform.position = new Vector3(100, 100, 0);

        scene.follower = new GameObject("cameraBoundary");
        var boundary = scene.follower.AddComponent<MainCameraBoundary>();
        boundary.mainPlane = scene.plane;
        boundary.CameraBoundary = new CameraBoundary();

        // Outside Host.objects the templates neither Update nor collide and serve only as
        // originals for Instantiate. Left at the origin, their 0.3 colliders would overlap the
        // plane's 0.4 collider and send it triggers. Host.Prefab also takes children out, such as
        // boom2's spinner.
        foreach (var prefab in player.boom) Host.Prefab(prefab);
        Host.Prefab(player.baohu);
        return scene;
    }

    // One bomb for each boom slot, each flown by one of the project's movers.
    static GameObject[] Bombs()
    {
        var straight = Prefab<MoveUp>("boom0");
        straight.speed = 6;
        straight.isJiansu = straight.isTimeLimit = true;
        straight.timeLimit = 4;

        var arc = Prefab<MoveUp>("boom1");
        arc.isRotate = arc.isTimeLimit = true;
        arc.rotationV = 30;

        var drift = Prefab<MoveAndTrack>("boom2");
        drift.isRotate = drift.isTimeLimit = true;
        drift.timeLimit = 2;
        drift.rotateObj = new GameObject("spinner");
        drift.rotateObj.transform.parent = drift.transform;
        drift.rotateObj.SetActive(false);

        var ram = Prefab<Penzhuang_Chaoxiangfuzhu>("boom3");
        ram.gameObject.AddComponent<MoveUp>().speed = 8;

        var randomArc = Prefab<MoveUp>("boom4");
        randomArc.isRotate = randomArc.isRandomRotate = randomArc.isTimeLimit = true;
        randomArc.rotationV = -60;

        var rightDrift = Prefab<MoveAndTrack>("boom5");
        rightDrift.isFang = rightDrift.isLevel = rightDrift.isTimeLimit = true;

        var faster = Prefab<MoveUp>("boom6");
        faster.isLevel = faster.isTimeLimit = true;
        faster.speed = 2;
        faster.speedAv = 10;
        faster.speedMax = 12;
        return new[] { straight.gameObject, arc.gameObject, drift.gameObject, ram.gameObject,
                       randomArc.gameObject, rightDrift.gameObject, faster.gameObject };
    }

    /// <summary>
    /// Each template gets a circle collider of radius 0.3. The added component is returned so that
    /// callers can set its fields, and .gameObject reaches the object.
    /// </summary>
    static T Prefab<T>(string name) where T : Component, new()
    {
        var bomb = new GameObject(name);
        bomb.AddComponent<Collider2D>().radius = 0.3f;
        return bomb.AddComponent<T>();
    }
}
