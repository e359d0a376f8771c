/*
 * Controls the player ship: a scripted fly-in for the first second, then movement by relative drag
 * (control settings 1 and 2) or by JoyStick axes (setting 3), clamped to Boundary, with the main
 * camera following on x within -1..1. A double tap under 0.2 seconds calls Boom and starts a
 * two-second cooldown. Much of the shared state is static on G_V_C, and bombs stay blocked until
 * the coroutine started in Start sets G_V_C.isBoom after 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public class Boundary
{
    public float xMin = -2.8f, xMax = 2.8f, yMin = -4.48f, yMax = 4.28f;
}

public class PlayerController : MonoBehaviour {

    public Boundary boundary;

    bool isMouseDown;
    Vector3 intPosition;
    Vector3 intPlanePosition;
    Vector3 lastPosition;
    Vector3 lastPlanePosition;
    public bool _consolePlane;

    public GameObject[] boom;

    public float timer;
    GameController gameController;

    CharacterStateProperty characterState;

    public AudioClip noBoomSound;

    float timerBombCD;

    //双击事件
    float t1;
    float t2;
    GameObject cameraObj;
    public GameObject baohu;
    public float offSetLvl = 1f;
    public float skillSpeed = 1;
    // Use this for initialization
    IEnumerator CanBoom(bool canBoom, float s)
    {
        yield return new WaitForSeconds(s);
        G_V_C.isBoom = canBoom;
    }

    void Start () {

        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

        //角色状态属性为了设置不死无敌
        characterState = GetComponent<CharacterStateProperty>();

        cameraObj = GameObject.FindGameObjectWithTag("MainCamera");

        noBoomSound = gameController.soundNoBoom;

        StartCoroutine(CanBoom(true,1.5f));

        this.transform.position = new Vector3(0, -5, 0);

        SetSkill();
    }

    void SetSkill()
    {
        if(G_V_C.isMoveUp)
        {
            G_V_C.skillSpeed = 1.2f;
        }else
        {
            G_V_C.skillSpeed = 1;
        }
    }

    public void SetSkillSpeedAdd()
    {
        G_V_C.skillSpeed = 1.2f;
    }
    // Update is called once per frame
    void Update () {

        // The control setting doubles as the drag multiplier: with setting 2 the ship targets
        // twice the finger's travel.
        offSetLvl = G_V_C.caozuoLingmingdu;
     
        //双击事件
        if (Input.GetMouseButtonDown(0) && G_V_C.isBoom)
        {
            t2 = Time.realtimeSinceStartup;
            // realtimeSinceStartup ignores time scale; t1 is updated on every press, so the check
            // always compares the last two presses.
            if (t2 - t1 < 0.2f && timerBombCD == 0)
            {
                Debug.Log("双击放炸弹");
                Boom();
                //设置炸弹冷却
                StartCoroutine(BombCD());
            }
            t1 = t2;
        }

        //进入游戏飞机飞入的时间
        timer += Time.deltaTime;
        // Moves along local up at 4 units/s until 0.6 s (about 2.4), then down at 3 units/s until
        // 1 s (about 1.2); after that, control and the boundary clamp are enabled.
        if (timer < 0.6f)
        {
            this.transform.Translate(Vector3.up * 4 * Time.deltaTime);
        }else if (timer >= 0.6f && timer <= 1)
        {
            this.transform.Translate(Vector3.down * 3 * Time.deltaTime);            
        }else
        {
            _consolePlane = true;
        }

        if (Input.GetMouseButtonDown(0))          
        {
            isMouseDown = true;
            // In setting 3 the shoot flag is set on press and, unlike settings 1 and 2, is not
            // cleared on release.
            if(G_V_C.caozuoLingmingdu == 3)
            {
                G_V_C.isShoot = true;
            }

            if(G_V_C.caozuoLingmingdu == 1 || G_V_C.caozuoLingmingdu == 2)
            {
                // Movement is relative to these two snapshots, so pressing away from the ship does
                // not jump it to the finger.
                intPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                G_V_C.isShoot = true;
                intPlanePosition = this.transform.position;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (G_V_C.caozuoLingmingdu == 1 || G_V_C.caozuoLingmingdu == 2)
            {
                G_V_C.isShoot = false;
            }
            isMouseDown = false;
        }

        if(isMouseDown && _consolePlane)
        {
            if (G_V_C.caozuoLingmingdu == 1 || G_V_C.caozuoLingmingdu == 2)
            {
                lastPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector3 offset = lastPosition - intPosition;
                // With setting 2, a finger move of (0.5, 1) targets the start position plus (1,
                // 2); MoveTowards caps the approach at 12 units per second.
                lastPlanePosition = intPlanePosition + offset * offSetLvl;
                this.transform.position = Vector3.MoveTowards(this.transform.position, lastPlanePosition, 12 * Time.deltaTime);

                cameraObj.transform.position = Vector3.MoveTowards(new Vector3(cameraObj.transform.position.x, 0,-10),
                    new Vector3(lastPlanePosition.x * 0.2f ,0,-10), 2.4f * Time.deltaTime);
                cameraObj.transform.position = new Vector3(Mathf.Clamp(cameraObj.transform.position.x, -1, 1), 0, -10);
            }
            JoystickPlane();
        }

        if (_consolePlane)
        {
            // Runs after all movement each frame and forces z to 0.
            this.transform.position = new Vector3(Mathf.Clamp(this.transform.position.x, boundary.xMin, boundary.xMax),
                                                Mathf.Clamp(this.transform.position.y, boundary.yMin, boundary.yMax),
                                                0);
        }
    }

    //炸弹
    public void Boom()
    {        
        if (G_V_C.isBoom && G_V_C.boomV > 0)
        {
            characterState.Wudi();
            G_V_C.boomV = G_V_C.boomV - 1;//炸弹数量减1

                   // Characters 0 to 14 use boom[0] and 15 uses boom[1], both at (0, -5); 16 to 20
                   // spawn at the character's position from slots 2, 3, 5, 6 and 4. The count
                   // drops first, so a missing character object still spends a bomb.
                   if (G_V_C.characterId >= 0 && G_V_C.characterId <= 14) Instantiate(boom[0], new Vector3(0f, -5f,
            0), Quaternion.identity);
               
            if (G_V_C.characterId == 15) Instantiate(boom[1], new Vector3(0f, -5f, 0), Quaternion.identity);
            
            if(G_V_C.characterId == 16 && G_V_C.gameObjCharacter)
            {
                Instantiate(boom[2], G_V_C.gameObjCharacter.transform.position, Quaternion.identity);

                Instantiate(baohu, G_V_C.gameObjCharacter.transform.position, Quaternion.identity);
            }
             if(G_V_C.characterId == 17 && G_V_C.gameObjCharacter)
            {
                Instantiate(boom[3], G_V_C.gameObjCharacter.transform.position, Quaternion.identity);
            }
            if (G_V_C.characterId == 20 && G_V_C.gameObjCharacter)
            {
                Instantiate(boom[4], G_V_C.gameObjCharacter.transform.position, Quaternion.identity);
            }
            if (G_V_C.characterId == 18 && G_V_C.gameObjCharacter)
            {
                Instantiate(boom[5], G_V_C.gameObjCharacter.transform.position, Quaternion.identity);
            }
            if (G_V_C.characterId == 19 && G_V_C.gameObjCharacter)
            {
                Instantiate(boom[6], G_V_C.gameObjCharacter.transform.position, Quaternion.identity);
            }
            
        }
        else
        {
            // Reached when bombs are blocked or the count is zero.
            Debug.Log("no BOOM!");
            gameController.BoomUIText();

            //游戏中bgm一直播放，另外的个声源无声音
            AudioSource.PlayClipAtPoint(noBoomSound, this.transform.position);
        }
    }

    public void JoystickPlane()
    {
        if ( G_V_C.caozuoLingmingdu == 3 )
        {
            // Each axis is -1..1, so full deflection moves 10 world units per second; zero input
            // leaves the ship and camera in place.
            Vector3 movement = new Vector3(JoyStick.gvc_h, JoyStick.gvc_v, 0f);
            if (movement.sqrMagnitude > 0)
            {
                this.transform.Translate(movement * 10 * Time.deltaTime, Space.World);
                cameraObj.transform.position = Vector3.MoveTowards(new Vector3(cameraObj.transform.position.x, 0, -10),
                    new Vector3(this.transform.position.x , 0, -10), 2 * Time.deltaTime);
                cameraObj.transform.position = new Vector3(Mathf.Clamp(cameraObj.transform.position.x, -1, 1), 0, -10);
            }
        }
    }

    IEnumerator BombCD()
    {
        // Acts as a flag that blocks the double-tap bomb for two seconds, and it starts even when
        // Boom found no bombs.
        timerBombCD = 1;
        yield return new WaitForSeconds(2);
        timerBombCD = 0;
    }
}
