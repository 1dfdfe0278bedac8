using UnityEngine;

[System.Serializable]
public class MessageDimensionChange : Message {
    public Dimensions oldDimension;  // the dimension we're coming from
    public Dimensions newDimension;  // the dimension to go to
    
    //constructor
    public MessageDimensionChange(Dimensions oldDim, Dimensions newDim) : base("dimension") {
        oldDimension = oldDim;
        newDimension = newDim;
    }
    
    public override void Main() {}
}
