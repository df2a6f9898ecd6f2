/*
 * Keeps the camera parented to a chosen planet and moves it in that planet's local space. The
 * Horizontal and Vertical axes pan it, and the scroll wheel or Q/E step it between the preset
 * depths in distances. SlideTo glides it onto a new planet. A zoom step runs while zoomTime counts
 * down from zoomSpeed, and a slide blocks zooming and input until it lands. SetCenterTarget also
 * marks the main Planet, the flag other scripts read for clickability and game over.
 */
using UnityEngine;

public class CameraControls : MonoBehaviour 
{
    public float zoomSpeed = 10;
    public float movementSpeed = 10;
    /// <summary>
    /// Slide duration in frames, since Update adds one to slideTime per frame.
    /// </summary>
    private float slideMaxTime = 500;
    public float[] distances;
    public GameObject centerTarget;
    public AnimationCurve slideCurve;
    public AnimationCurve zoomCurve;
    public int distanceIndex;
    private int targetDistanceIndex;
    private float zoomTime;
    public bool zooming;
    private bool sliding;
    private float slideTime;
    private GameObject slideTarget;

    void Start()
    {
        if (centerTarget != null)
        {
            SetCenterTarget(centerTarget);
            ZoomOut();
        }
    }

    /// <summary>
    /// The world position is saved before reparenting and restored afterwards, so the slide starts
    /// where the camera was instead of jumping to the new planet.
    /// </summary>
    public void SlideTo(GameObject obj, float maxtime = 500f)
    {
        Vector3 pos = transform.position;
        SetCenterTarget(obj);
        sliding = true;
        slideTarget = obj;
        slideTime = 0;
        slideMaxTime = maxtime;
        transform.position = pos;
    }

    //returns the z depth of the index relative to the planet size
    public float GetZoomDistance(int index)
    {
        // Scales by planet size: distances[index] 20 on a planet of size 2 gives z -10, and an
        // object without a Planet keeps the raw value.
        float sizeMultiplier = 1;

        if (centerTarget.GetComponent<Planet>() != null)
        {
            sizeMultiplier = 1f / centerTarget.GetComponent<Planet>().planetSize;
        }

        return -distances[index] * sizeMultiplier;
    }

	void Update () 
	{
        // Pan speed shrinks with depth: with distances[targetDistanceIndex] at 9, the camera moves
        // movementSpeed/10 units per second on each axis.
        transform.position += new Vector3(Input.GetAxis("Horizontal") * Time.deltaTime * movementSpeed * (1 / (distances[targetDistanceIndex] + 1)), Input.GetAxis("Vertical") * Time.deltaTime * movementSpeed * (1 / (distances[targetDistanceIndex] + 1)), 0);

        if(sliding)
        {
            // The lerp factor is slideCurve at slideTime/slideMaxTime, and slideTime rises by one
            // each frame. The slide ends within 0.1 of the target, and the return skips zoom input
            // meanwhile.
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(0, 0, GetZoomDistance(targetDistanceIndex)), slideCurve.Evaluate(slideTime++ / slideMaxTime));
            if(Vector3.Distance(transform.localPosition, new Vector3(0, 0, GetZoomDistance(targetDistanceIndex))) < 0.1f)
            {
                sliding = false;
            }
            return;
        }

        if ((Input.GetAxis("Mouse ScrollWheel") < 0 || Input.GetKey(KeyCode.Q)))
        {
            ZoomOut();
        }
        else if (Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetKey(KeyCode.E))
        {
            ZoomIn();
        }

        if (zoomTime > 0)
        {
            zooming = true;
        }
        else
        {
            zooming = false;
        }

        if (distanceIndex != targetDistanceIndex)
        {
            // Progress is 1 - zoomTime/zoomSpeed, and zoomTime falls by 60 per second, so a
            // zoomSpeed of 10 finishes one step in about a sixth of a second.
            transform.localPosition = Vector3.Lerp(new Vector3(transform.localPosition.x, transform.localPosition.y, GetZoomDistance(distanceIndex)), new Vector3(transform.localPosition.x, transform.localPosition.y, GetZoomDistance(targetDistanceIndex)), zoomCurve.Evaluate(1 - (zoomTime / zoomSpeed)));
            zoomTime -= Time.deltaTime * 60;

            if (zoomTime / zoomSpeed <= 0)
            {
                zoomTime = 0;
                distanceIndex = targetDistanceIndex;
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, GetZoomDistance(targetDistanceIndex));
            }
        }
	}

    public void ZoomOut()
    {
        // A new step is refused while one runs. The index is clamped to the last preset, and
        // nothing starts when the camera is already there.
        if(zoomTime > 0)
        {
            return;
        }

        targetDistanceIndex = Mathf.Min(distanceIndex + 1, distances.Length - 1);

        if (targetDistanceIndex == distanceIndex)
        {
            return;
        }

        zoomTime = zoomSpeed;
    }

    public void ZoomIn()
    {
        if (zoomTime > 0)
        {
            return;
        }

        targetDistanceIndex = Mathf.Max(distanceIndex - 1, 0);

        if (targetDistanceIndex == distanceIndex)
        {
            return;
        }

        zoomTime = zoomSpeed;
    }

    public void SetCenterTarget(GameObject obj)
    {
        centerTarget = obj;
        transform.parent = obj.transform;
        transform.localPosition = new Vector3(0, 0, -distances[distanceIndex]);

        foreach (GameObject planet in GameObject.FindGameObjectsWithTag("Planet"))
        {
            planet.GetComponent<Planet>().mainPlanet = false;
        }

        if (obj.GetComponent<Planet>() != null)
        {
            obj.GetComponent<Planet>().mainPlanet = true;
        }
    }
}
