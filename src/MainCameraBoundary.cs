/*
 * Each frame the camera takes mainPlane's x, clamped to CameraBoundary's iMin..iMax (by default
 * -1.2 to 1.2), and keeps its own y and z.
 */
using UnityEngine;

[System.Serializable]
public class CameraBoundary
{ 
	public float iMin = -1.2f;
	public float iMax = 1.2f;
}

public class MainCameraBoundary : MonoBehaviour {

    public GameObject mainPlane;
    public CameraBoundary CameraBoundary;

	// Update is called once per frame
	void Update () {

        this.transform.position = new Vector3(mainPlane.transform.position.x, this.transform.position.y, this.transform.position.z);
        this.transform.position = new Vector3(Mathf.Clamp(this.transform.position.x, 
            this.CameraBoundary.iMin, this.CameraBoundary.iMax), this.transform.position.y, this.transform.position.z);
    }
}
