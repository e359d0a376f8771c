/*
 * Moves the object along its local up axis with clamped acceleration, and can bend its path by
 * turning about the world z axis. With isJiansu set, entering an "Enemys" trigger drops movement
 * to 5% of speed until the object leaves it. Start adds the equipment-level bonus to the Inspector
 * speed and may schedule destruction.
 */
using UnityEngine;

public class MoveUp : MonoBehaviour {

    [Tooltip("设置移动速度")]
    public float speed = 10f;

    [Tooltip("速度是否等级影响")]
    public bool isLevel;
    [Tooltip("设置加速度")]
    public float speedAv;
    [Tooltip("设置速度最大最小值")]
    public float speedMin;
    public float speedMax = 50f;
    [Tooltip("是否限制时间")]
    public bool isTimeLimit;
    [Tooltip("限时时长")]
    public float timeLimit = 1;
    [Tooltip("是否开启弧度轨迹")]
    public bool isRotate;
    [Tooltip("弧度角度，数值越大越弯曲,正数为逆时针，负数为顺时针")]
    public float rotationV;
    [Tooltip("随机弧度大小，-rotationV/2到rotationV的范围值或-rotationV到rotationV/2的值")]
    public bool isRandomRotate;
    [Tooltip("进入collider时的速度")]
    public bool isJiansu;
    bool isColliderAdd;


    // Use this for initialization
    void Start () {
        if (isLevel)
        {
            speed = speed + G_V_C.equiment1Lv * 1.5f;
        }
        if(isTimeLimit)
        {
            Destroy(gameObject, timeLimit);
        }

        if(isRandomRotate)
        {
            // Keeps the sign and picks a magnitude between half and full: 60 becomes a value in
            // 30..60 and -60 one in -60..-30; zero is left unchanged.
            if (rotationV > 0)
            {
                rotationV = Random.Range(rotationV / 2f, rotationV);
            }
            if (rotationV < 0)
            {
                rotationV = Random.Range(rotationV, rotationV / 2f);
            }
        }

    }
	
	// Update is called once per frame
	void Update () {

        speed = speed + speedAv*Time.deltaTime;
        speed = Mathf.Clamp(speed, speedMin, speedMax);
        if(isColliderAdd)
        {
            transform.Translate(Vector3.up * speed * 0.05f * Time.deltaTime);
        }else
        {
            transform.Translate(Vector3.up * speed * Time.deltaTime);
        }
        // Turning rotationV degrees per second about world z also turns the local up used for
        // movement, which bends the path into an arc.
        if(isRotate) transform.Rotate(0, 0, rotationV*Time.deltaTime,Space.World);
        
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        // Entering any trigger that is not an enemy clears the flag too, so touching one restores
        // full speed.
        if (isJiansu && other.tag == "Enemys" && other)
        {
            isColliderAdd = true;
        }
        else
        {
            isColliderAdd = false;
        }
    }

    public void OnTriggerExit2D(Collider2D other)
    {
        if (isJiansu && other.tag == "Enemys")
        {
            isColliderAdd = false;
        }
    }
}
