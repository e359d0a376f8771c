/*
 * Moves the object along its local up axis with clamped acceleration, plus a sideways push to the
 * left, or to the right when isFang is set, that fades out. Start can replace the speed using the
 * equipment level, schedule destruction after timeLimit seconds and show rotateObj.
 */
using UnityEngine;

public class MoveAndTrack : MonoBehaviour {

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
    [Tooltip("是否旋转")]
    public bool isRotate;
    [Tooltip("设置左偏移值")]
    public float Offset = 20;
    [Tooltip("激活旋转的子物体")]
    public GameObject rotateObj;
    [Tooltip("设置为右偏移")]
    public bool isFang;


    // Use this for initialization
    void Start () {
		if(isLevel)
        {
            // Replaces the Inspector speed: level 2 gives 1.5 + 3 = 4.5.
            speed = 1.5f + G_V_C.equiment1Lv * 1.5f;
        }
        if(isTimeLimit)
        {
            Destroy(gameObject, timeLimit);
        }

        if(isRotate)
        {
            rotateObj.SetActive(true);
        }

    }
	
	// Update is called once per frame
	void Update () {

        // Cuts the push by 10% per frame, not per second, so 20 becomes 18, then 16.2; the clamp
        // only stops it from going below zero.
        Offset = Offset - 0.1f * Offset;
        Offset = Mathf.Clamp(Offset, 0f, Offset);
        if (isFang)
        {
            transform.Translate(Vector3.right * Offset * Time.deltaTime);
        }else
        {
            transform.Translate(Vector3.left * Offset * Time.deltaTime);
        }

        speed = speed + speedAv * Time.deltaTime;
        speed = Mathf.Clamp(speed, speedMin, speedMax);
        transform.Translate(Vector3.up * speed * Time.deltaTime);
    }
}
