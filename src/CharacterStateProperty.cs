using UnityEngine;

/// <summary>
/// On the character: registers it as G_V_C.gameObjCharacter and keeps it invulnerable for wudiTime
/// seconds after Wudi.
/// </summary>
public class CharacterStateProperty : MonoBehaviour {

    public float wudiTime = 3f;
    public float wudiTimer;

    public bool isWudi { get { return wudiTimer > 0; } }

    void Awake () {
        G_V_C.gameObjCharacter = gameObject;
    }

    void Update () {
        if (wudiTimer > 0) wudiTimer -= Time.deltaTime;
    }

    public void Wudi()
    {
        wudiTimer = wudiTime;
    }
}
