using UnityEngine;

public class MoveWithCharactor : MonoBehaviour {

    public float offset = 0.12f;
    public float left = -1f;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if(G_V_C.gameObjCharacter)
        {
            // With the defaults the object sits 0.12 to the left of the character, with z forced
            // to 0. Once the character is gone it removes itself.
            transform.position = new Vector3(G_V_C.gameObjCharacter.transform.position.x + offset * left,
           G_V_C.gameObjCharacter.transform.position.y, 0);
        }else
        {
            Destroy(gameObject);
        }     

    }
}
