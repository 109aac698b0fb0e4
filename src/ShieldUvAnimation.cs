using UnityEngine;

public class ShieldUvAnimation : MonoBehaviour {

    public GameObject iShield;
    public float iSpeed;

    private Material mMaterial;
    private float mTime;

    // Use this for initialization
    void Start () {

        mMaterial = iShield.GetComponent<Renderer>().material;
        mTime = 0.0f;

    }
	
	// Update is called once per frame
	void Update () {

        mTime += Time.deltaTime * iSpeed;
        // Repeat wraps the offset into [0,1), so an accumulated 2.3 is sent as 0.3.
        mMaterial.SetFloat("_Offset", Mathf.Repeat(mTime, 1.0f));

    }
}
