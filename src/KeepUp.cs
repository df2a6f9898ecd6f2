/*
 * Every frame, rotates the object so its up axis matches world up.
 */
using UnityEngine;

public class KeepUp : MonoBehaviour 
{	
	void Update () 
	{
        transform.up = Vector3.up;
    }
}
