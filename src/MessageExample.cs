/*
 * Holds a float and an int as a serializable message, passing "dimension" to the base constructor;
 * Main does nothing.
 */
using UnityEngine;

[System.Serializable]
public class MessageExample : Message {
    public float someFloat;
    public int someInt;
    
    //constructor
    public MessageExample(float someFloat, int someInt) : base("dimension") {
        this.someFloat = someFloat;
        this.someInt = someInt;
    }
    
    public override void Main() {}
}
