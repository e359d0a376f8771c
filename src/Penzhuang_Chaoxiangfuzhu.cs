using UnityEngine;

public class Penzhuang_Chaoxiangfuzhu : MonoBehaviour {

    [Tooltip("输入对象物体tag名字")]
    public string tagString = "Enemys";
    [Tooltip("朝向的时长")]
    public float keeptime = 3;

    public void OnTriggerEnter2D(Collider2D colliderObj)
    {
        if (colliderObj.tag == tagString)
        {
            // Touching a tagged collider schedules removal after 0.5 s, alongside the keeptime
            // timer set in Start.
            Destroy(gameObject, 0.5f);
        }
    }

    // Use this for initialization
    void Start () {
        Destroy(gameObject, keeptime);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
