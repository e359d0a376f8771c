/*
 * Shows the light sprite for the current character, picked by G_V_C.characterId, and while donghua
 * is true flashes it between a start colour (iR, iG, iB, iA) and an end colour (eR, eG, eB, eA).
 * Start overrides only some start-colour channels for each character; the others, and both alphas,
 * keep their Inspector values.
 */
using UnityEngine;

public class Lighter : MonoBehaviour {

    public float timer;

    public SpriteRenderer rcolor;
    public float iR; 
    public float iG; 
    public float iB; 
    public float iA;
    public float eR;
    public float eG;
    public float eB;
    public float eA;

    public Sprite[] spriteLights;
    public int indexLight;

    [Tooltip("默认为true，用于暂停的")]
    public bool donghua = true;
    public int fcp = 10;

    // Use this for initialization
    void Start () {
        indexLight = G_V_C.characterId;
        rcolor = this.gameObject.GetComponent<SpriteRenderer>();
        // characterId indexes spriteLights directly, so the array needs an entry for every id that
        // reaches this line.
        rcolor.sprite = spriteLights[indexLight];

        // Ids outside 0 to 14 skip every branch and leave the start colour as set in the
        // Inspector.
        if(indexLight == 0)
        {
            iB = 0.7f;
        }else if(indexLight == 1)
        {
            iG = 0.9f;
            iB = 0.6f;
        }else if(indexLight == 2)
        {
            iR = 0.9f;
            iB = 0.4f;
        }else if(indexLight == 3)
        {
            iR = 0.6f;
            iG = 0.9f;
        }else if(indexLight == 4)
        {
            iG = 0.8f;
        }else if(indexLight == 5)
        {
            iB = 0.9f;
        }
        else if (indexLight == 6)
        {
            iG = 0.9f;
            iB = 0.4f;
        }
        else if (indexLight == 7)
        {
            iR = 0.5f;
            iB = 0.9f;
        }
        else if (indexLight == 8)
        {
            iG = 0.9f;
            iB = 0.3f;
        }
        else if (indexLight == 9)
        {
            iR = 0.4f;
            iG = 0.8f;
        }
        else if (indexLight == 10)
        {
            iR = 0.5f;
            iG = 0.9f;
        }
        else if (indexLight == 11)
        {
            iR = 0.5f;
            iG = 0.9f;
        }
        else if (indexLight == 12)
        {
            iG = 0.9f;
            iB = 0.5f;
        }
        else if (indexLight == 13)
        {
            iG = 0.5f;
            iB = 0.8f;
        }
        else if (indexLight == 14)
        {
            iR = 0.9f;
            iG = 0.7f;
        }

    }
	
	// Update is called once per frame
	void Update () {
        if(donghua)
        {
            timer = timer + Time.deltaTime;
            // i counts elapsed slots of 1/fcp seconds and its parity picks the colour: with fcp
            // 10, a timer of 0.25 gives i = 2 and the start colour, and 0.35 gives 3 and the end
            // colour.
            int i = (int)(timer / (1f / fcp));
            if (i % 2 == 0)
            {
                rcolor.color = new Color(iR, iG, iB, iA);
            }
            else
            {
                rcolor.color = new Color(eR, eG, eB, eA);
            }
        }
    }
}
