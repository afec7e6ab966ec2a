using UnityEngine;

public class RegisterJoint : MonoBehaviour {
    public Joint2D joint;

	// Use this for initialization
	void Start ()
    {
        // Adds this joint to the body's list so Fall can destroy it. This depends on the Body
        // instance existing when Start runs.
        Singleton<Body>.Instance.Joints.Add(joint);
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
