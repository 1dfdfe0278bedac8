/*
 * At Start, adds a MimicPiece to each ConfigurableJoint below this object. Each piece targets the
 * transform under otherRoot at the path Helpers.GetFullName builds.
 */
using UnityEngine;


[AddComponentMenu("Game Physics/Mimic Pose")]
[System.Serializable]
public class MimicPose : MonoBehaviour
{	
	public Transform otherRoot;
	
    
	public void Start()
	{		
		// copy the bones
        foreach (ConfigurableJoint joint in GetComponentsInChildren(typeof(ConfigurableJoint)))
        {
            MimicPiece mimicPiece = (MimicPiece)joint.gameObject.AddComponent(typeof(MimicPiece));
			mimicPiece.target = otherRoot.Find(Helpers.GetFullName(mimicPiece, transform));
        }
	}
	
}
