/*
 * Scales one ConfigurableJoint's drives relative to the values they had at Start. Start records
 * the slerp drive's spring and damper. SetStrength multiplies both by a factor and writes them
 * into the slerp, angular X and angular YZ drives, so the angular drives also take the slerp
 * drive's starting values.
 */
using UnityEngine;

[AddComponentMenu("Game Physics/Bronto Joint")] 

public class BrontoJoint : MonoBehaviour {
	public float initialDriveSpring;
	public float initialDriveDamper;
	public ConfigurableJoint jointC;
	
    public void Start() {
		jointC = (ConfigurableJoint)GetComponent(typeof(ConfigurableJoint));
		
		initialDriveSpring = jointC.slerpDrive.positionSpring;
		initialDriveDamper = jointC.slerpDrive.positionDamper;
    }
    
 	public void SetStrength(float strength) {	 		
        // Example: a starting spring of 200 and damper of 10 at strength 0.5 give 100 and 5; at
        // strength 0 the drives exert no pull.
        float newDrivePositionSpring = initialDriveSpring * strength;
        float newDrivePositionDamper = initialDriveDamper * strength;

    	// JointDrive is a struct, so each drive is copied, edited and then assigned back to take
    	// effect.
    	JointDrive newSlerpDrive = jointC.slerpDrive;
        newSlerpDrive.positionSpring = newDrivePositionSpring;
   	    newSlerpDrive.positionDamper = newDrivePositionDamper;

        jointC.slerpDrive = newSlerpDrive;

    	JointDrive newAngularXDrive = jointC.angularXDrive;
        newAngularXDrive.positionSpring = newDrivePositionSpring;
   	    newAngularXDrive.positionDamper = newDrivePositionDamper;

        jointC.angularXDrive = newAngularXDrive;

    	JointDrive newAngularYZDrive = jointC.angularYZDrive;
        newAngularYZDrive.positionSpring = newDrivePositionSpring;
   	    newAngularYZDrive.positionDamper = newDrivePositionDamper;

        jointC.angularYZDrive = newAngularYZDrive;
	}	
}
