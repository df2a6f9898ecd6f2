using UnityEngine;

public class StartGame : MonoBehaviour 
{


	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Any held left button loads the gameplay scene, checked every frame.
		if(Input.GetMouseButton(0))
		{
			Application.LoadLevel("gameplay");
		} 
		
}
}
