using UnityEngine;
using System.Collections;

public class PinchZoom : MonoBehaviour {

    public GameObject OverlayCam;
    public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
    public float orthoZoomSpeed = 0.5f;        // The rate of change of the orthographic size in orthographic mode.
    public float minPers = 28f;
    public float maxPers = 56f;
    public float zoomPers = 28f;
    public bool AutoZoomin = true;
    public float startTime = 2f;
    private int FoV;
    // Use this for initialization
    void Start()
    {
        if(OverlayCam == null){
            // The name has to match the scene object exactly, spelling included.
            OverlayCam = GameObject.Find("Overylay Camera");
        }
        OverlayCam.GetComponent<Camera>().fieldOfView = GetComponent<Camera>().fieldOfView;
    if (AutoZoomin) {
            StartCoroutine(Zoomin());
        }
    }
    IEnumerator Zoomin()
    {
        yield return new WaitForSeconds(startTime);
        // Shrinks the field of view by 0.01 plus 5 per second each frame; at 60 frames per second
        // about 0.093 per frame, until below zoomPers, then snaps to it.
        while (GetComponent<Camera>().fieldOfView >= zoomPers){
            GetComponent<Camera>().fieldOfView -= (0.01f + 5*Time.deltaTime);
            OverlayCam.GetComponent<Camera>().fieldOfView = GetComponent<Camera>().fieldOfView;
            yield return new WaitForEndOfFrame();
        }
		GetComponent<Camera>().fieldOfView = zoomPers;
        OverlayCam.GetComponent<Camera>().fieldOfView = GetComponent<Camera>().fieldOfView;
    }

    // Update is called once per frame
    void Update()
    {

        // If there are two touches on the device...
        if (Input.touchCount == 2)
    {
        // Store both touches.
        Touch touchZero = Input.GetTouch(0);
        Touch touchOne = Input.GetTouch(1);

        // Find the position in the previous frame of each touch.
        Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
        Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

        // Find the magnitude of the vector (the distance) between the touches in each frame.
        float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
        float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

        // Find the difference in the distances between each frame.
        float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;


        // If the camera is orthographic...
        if (GetComponent<Camera>().orthographic)
        {
            // ... change the orthographic size based on the change in distance between the touches.
            GetComponent<Camera>().orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;

            // Make sure the orthographic size never drops below zero.
            GetComponent<Camera>().orthographicSize = Mathf.Max(GetComponent<Camera>().orthographicSize, 0.1f);
        }
        else
        {
            // Otherwise change the field of view based on the change in distance between the touches.
            GetComponent<Camera>().fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;

            // Clamp the field of view between the minimum and maximum zoom.
            GetComponent<Camera>().fieldOfView = Mathf.Clamp(GetComponent<Camera>().fieldOfView, minPers, maxPers);
                // The overlay camera copies the field of view so both layers stay in line.
                OverlayCam.GetComponent<Camera>().fieldOfView = GetComponent<Camera>().fieldOfView;
                FoV = (int)GetComponent<Camera>().fieldOfView;
                FoV -= (int)minPers;
            }
    }
    }
}
