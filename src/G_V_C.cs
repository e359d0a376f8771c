using UnityEngine;

/// <summary>
/// The game's shared values, set by the menus and read by the battle scripts.
/// </summary>
public class G_V_C {

    // Control setting: 1 or 2 drag the plane with that multiplier, 3 steers with the joystick.
    public static int caozuoLingmingdu = 1;
    public static int characterId;
    public static int equiment1Lv;
    public static int boomV;
    public static bool isBoom;
    public static bool isMoveUp;
    public static bool isShoot;
    public static float skillSpeed = 1;
    // The character on the field, registered by its CharacterStateProperty.
    public static GameObject gameObjCharacter;
}
