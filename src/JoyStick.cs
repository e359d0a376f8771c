/*
 * Turns pointer drags on a UI element into two static axes, gvc_h and gvc_v, each in -1..1, which
 * PlayerController reads without a reference to this component. Awake scales the element and its
 * distances to the screen, and Start takes child 0 as the knob. The drag handlers keep the knob
 * within maxDis of the base and recompute the axes through GetHV. On release a DOTween tween
 * returns the knob to the centre while the axes keep updating.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

//摇杆代码///////////////////////////////////////
public class JoyStick : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{

    public enum Bili
    {
        hBi,
        wBi
    }

    public static float gvc_h;
    public static float gvc_v;
    public float DoDis; //摇杆复位时，感应的范围
    public float maxDis; //该参数可自由调节，得到正确更方向
    private RectTransform childRectTrans;
    private Coroutine coroutine;

    public GameObject firstChild;
    public GameObject secondChild;
    float standard_height = 1136; //1136对应640
    float standard_width = 640;
    float device_height;
    float device_width;

    private RectTransform rectTransform;
    /// <summary>
    /// 宽
    /// </summary>
    public float width;
    /// <summary>
    /// 高
    /// </summary>
    public float height;
    //选择高度还是宽度作为比例基准  
    public Bili biLi;


    void Awake()
    {
        device_height = Screen.height;
        device_width = Screen.width;

        rectTransform = GetComponent<RectTransform>();
        switch (biLi)
        {
            case Bili.hBi:
                // Scales by screen height over 1136: on a 2272-pixel-tall screen the factor is 2,
                // so a width of 200 becomes 400 and a maxDis of 100 becomes 200.
                rectTransform.sizeDelta = new Vector2(width * (device_height / standard_height), height * (device_height / standard_height));
                maxDis = maxDis * (device_height / standard_height);
                DoDis = DoDis * (device_height / standard_height);
                break;

            case Bili.wBi:
                rectTransform.sizeDelta = new Vector2(width * (device_width / standard_width), height * (device_width / standard_width));
                maxDis = maxDis * (device_height / standard_height);
                DoDis = DoDis * (device_height / standard_height);
                break;
        }

    }

    void Start()
    {
        childRectTrans = transform.GetChild(0) as RectTransform;
        firstChild.SetActive(false);
        secondChild.SetActive(false);

    }

    void Update()
    {

        // The base jumps to the press point only when the control setting is 3, the value
        // PlayerController uses to steer by joystick; hiding on release ignores the setting.
        if (Input.GetMouseButtonDown(0) && G_V_C.caozuoLingmingdu == 3) //手动设灵敏度为3即可
        {
            firstChild.SetActive(true);
            secondChild.SetActive(true);
            transform.position = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            firstChild.SetActive(false);
            secondChild.SetActive(false);
        }

    }

    #region 实现接口

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }
        childRectTrans.DOKill(); // a new drag stops the knob's way home
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 screenPointWorld;
        // If the pointer cannot be mapped onto the element's plane, the knob and axes keep their
        // last values.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(transform as RectTransform, eventData.position, eventData.pressEventCamera, out screenPointWorld))//获取鼠标所在的点对应的worldPoint
        {
            childRectTrans.position = screenPointWorld;//UI的幕布已经个世界坐标系的UI一一对应了，所以直接赋值避免不标准化太耗时。
            // Clamping in anchored space keeps the knob within maxDis of the base: with maxDis 100
            // a drag to (120, 160), length 200, becomes (60, 80).
            childRectTrans.anchoredPosition = Vector2.ClampMagnitude(childRectTrans.anchoredPosition, maxDis);
            GetHV();
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // GetHV runs on every tween step, so the axes shrink with the knob and drop to zero once
        // it is inside DoDis.
        childRectTrans.DOAnchorPos(Vector2.zero, 0.2f).OnUpdate(GetHV);
    }

    #endregion

    //摇杆在DoDis范围内时，输出归零
    private void GetHV()
    {
        if (Vector2.Distance(childRectTrans.position, transform.position) >= DoDis)
        {
            // Dividing by maxDis maps the clamped position to -1..1: (60, 80) with maxDis 100
            // gives 0.6 and 0.8.
            gvc_h = childRectTrans.anchoredPosition.x / maxDis;
            gvc_v = childRectTrans.anchoredPosition.y / maxDis;
        }
        else
        {
            gvc_v = 0;
            gvc_h = 0;
        }

    }

}
