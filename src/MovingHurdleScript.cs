/*
 * Moves the object 0.5 units along z each frame until it hits a collider tagged Cars at z 480 or
 * more. From then on it turns about world y at 25 degrees per second while its y angle is at most
 * 180.
 */
using UnityEngine;

public class MovingHurdleScript : MonoBehaviour {
	public bool CarOne=false;
	public bool CarTwo=false;
	public float tiltAngle = 180.0f;
	// Use this for initialization
	void Start () {
	CarOne=true;
	}
	
	// Update is called once per frame
	void Update () 
	{if(CarOne==true)
		{

			transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z+0.5f);
		}
		else if(CarOne==false)
	{
			if(transform.rotation.eulerAngles.y<=180)
			{transform.Rotate(0,25*Time.deltaTime,0,Space.World);}
	}




	}

	public void OnTriggerEnter(Collider Other)
	{
		if (Other.gameObject.tag == "Cars")
		{
			if(transform.position.z>=480)
			{
		CarOne= false;
			}
		}
	}
}
