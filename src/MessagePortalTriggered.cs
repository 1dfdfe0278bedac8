using UnityEngine;
using System;

[System.Serializable]
public class MessagePortalTriggered : Message {
    public Dimensions oldDimension;  // the dimension we're coming from
    public Dimensions newDimension;  // the dimension to go to
    public Vector3 position;
    
    //constructor
    public MessagePortalTriggered(Dimensions oldDim, Dimensions newDim, Vector3 pos) : base("dimension") {
        oldDimension = oldDim;
        newDimension = newDim;
        // This Vector3 is a struct, so the stored position is a copy.
        position = pos;
    }
    
    public override void Main() {}
}
